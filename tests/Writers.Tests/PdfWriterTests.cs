/*
 * Exports one HTML mail to PDF through the writer plug-in that MailExaminerManager loads, then
 * reopens the file with PdfPig to check its text, page size and left margin. The mail is written
 * as an .eml file and parsed by MailManipulator into a Mail item. It is given a MailID whose
 * reader part comes back in the success event, and is passed to IWriter.AddItem with optional
 * PDFSettings. Every file lives under a per-instance temp folder that Dispose removes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MailExaminerManager;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using Xunit;

namespace Writers.Tests
{
    /// <summary>A mail exported to PDF through the writer that MailExaminerManager's WriterManager makes from XML\Writer.xml.</summary>
    public class PdfWriterTests : IDisposable
    {
        private static readonly string BinPath = Path.GetDirectoryName(typeof(PdfWriterTests).Assembly.Location);
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "pdfwriter-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // IOException is swallowed so that a file still held open does not turn a passed test
            // into a failure.
            try { Directory.Delete(m_root, true); } catch (IOException) { }
        }

        /// <summary>With no PDF settings saved the page is A4 portrait; saved settings give their paper, orientation and margin.</summary>
        [Theory]
        [InlineData(null, null, null, 595, 842, 36)]
        [InlineData("A3", "Landscape", "1", 1191, 842, 108)]
        public void AMailIsWrittenAsAPdfWhosePagesHoldItsHeadersAndBody(string p_strSize, string p_strOrientation, string p_strLeftMargin,
            int p_iWidth, int p_iHeight, int p_iTextLeft)
        {
            Directory.CreateDirectory(m_root);
            string eml = Path.Combine(m_root, "mail.eml");
            // The header block ends at the first blank line. The literal uses \n for readability,
            // and every line ending is converted to CRLF, the line ending of Internet mail.
            File.WriteAllText(eml, ("From: Ann Lee <ann@example.com>\nTo: Bob <bob@example.com>\nSubject: Quarterly figures\n" +
                "Date: Mon, 7 Dec 2026 10:00:00 +0000\nMIME-Version: 1.0\nContent-Type: text/html; charset=utf-8\n\n" +
                "<html><body><p>Revenue <b>rose</b> by ten percent.</p></body></html>\n").Replace("\n", "\r\n"));
            MailManipulator reader = new MailManipulator();
            Assert.True(reader.MailHeaderPropertiesMapping(eml, m_root, m_root, null));
            reader.m_objMail.m_objMail_ID = new MailID("R1", "MB1", "F1", "m1");

            // The plug-in file and factory class are taken from the PDF row of Writer.xml, as the program takes them.
            string xml = Path.Combine(BinPath, "XML", "Writer.xml");
            // Single fails the test unless Writer.xml has exactly one row named PDF; that row's
            // Dll and ClassName attributes locate the plug-in assembly and its factory.
            XElement row = XDocument.Load(xml).Descendants("Writer").Single(w => (string)w.Attribute("Name") == "PDF");
            object writer = new MailExaminerManager.MailExaminerManager().CreateInstance("PDF", Path.Combine(BinPath, (string)row.Attribute("Dll")),
                xml, (string)row.Attribute("ClassName"), null, null,
                new object[] { new CreateWriterParams { p_strPath = m_root } });
            Assert.NotNull(writer);
            ItemInfo saved = null;
            ((IWriter)writer).OnExportSuccess += info => saved = info;
            Assert.True(((IWriter)writer).AddItem(new Folder { m_folderPath = "\\Inbox" }, new CreateParams
            {
                objGenericMsgItem = reader.m_objMail,
                DestinationFolderPath = m_root,
                DestinationFileNameWithoutExtension = "Quarterly figures",
                TempStorageFolderPath = m_root,
                pdfPageDetails = p_strSize == null ? null : new PDFSettings { Paper_Size = p_strSize, Paper_Orientation = p_strOrientation, Left_Margin = p_strLeftMargin },
            }));

            Assert.Equal("R1", saved.ReaderID);
            string path = saved.SavedFilePath.Replace('\\', '/');
            Assert.Equal("Quarterly figures.pdf", Path.GetFileName(path));
            using (PdfDocument pdf = PdfDocument.Open(path))
            {
                // Words are joined with single spaces page by page, so the checks below do not
                // depend on line breaks or layout; the From and To lines are expected with the
                // display names quoted.
                string text = string.Join("\n", pdf.GetPages().Select(p => string.Join(" ", p.GetWords().Select(w => w.Text))));
                Assert.Contains("From: \"Ann Lee\" <ann@example.com>", text);
                Assert.Contains("To: \"Bob\" <bob@example.com>", text);
                Assert.Contains("Subject: Quarterly figures", text);
                Assert.Contains("Revenue rose by ten percent.", text);
                Page page = pdf.GetPage(1);
                // Page sizes are in PDF points and rounded. The leftmost word's left edge may be
                // one point below to two above the expected value, so 36 accepts 35 to 38.
                Assert.Equal(new[] { p_iWidth, p_iHeight }, new[] { (int)Math.Round(page.Width), (int)Math.Round(page.Height) });
                Assert.InRange(page.GetWords().Min(w => w.BoundingBox.Left), p_iTextLeft - 1, p_iTextLeft + 2);
            }
        }
    }
}

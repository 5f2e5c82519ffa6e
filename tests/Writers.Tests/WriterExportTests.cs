/*
 * Exports mails, contacts, appointments, tasks, journals and notes through writer plug-ins that
 * the manager creates, then opens the written files and checks their content. CreateWriter loads a
 * writer's DLL from the test output folder and routes its success and failure events into two
 * lists. Export adds one item and requires exactly one event, no failures and a saved file that
 * exists. Mails are made by writing EML text to disk and mapping it with MailManipulator, so each
 * carries an EML file path; the MSG failure test deletes that file. Each test gets its own root
 * folder with out and temp subfolders, removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BitMiracle.LibTiff.Classic;
using MailExaminerManager;
using TORTEZA.MessagingHelper;
using TORTEZA.SysMessagingItems;
using TORTEZA.Writer;
using TORTEZA.Writer.SysWriterCommon;
using Xunit;

namespace Writers.Tests
{
    /// <summary>
    /// Items are exported through the writer plug-ins as MailExaminerManager's WriterManager creates them (from XML\Writer.xml)
    /// and the files they write are opened and checked.
    /// </summary>
    public class WriterExportTests : IDisposable
    {
        private static readonly string BinPath = Path.GetDirectoryName(typeof(WriterExportTests).Assembly.Location);
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "writers-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Filled by the writer's events; Export compares their combined count before and after
        /// each AddItem.
        /// </summary>
        private readonly List<ItemInfo> m_saved = new List<ItemInfo>();
        private readonly List<ItemInfo> m_failed = new List<ItemInfo>();

        public WriterExportTests()
        {
            Directory.CreateDirectory(Path.Combine(m_root, "out"));
            Directory.CreateDirectory(Path.Combine(m_root, "temp"));
        }

        public void Dispose()
        {
            // Only IOException is swallowed; any other cleanup error still fails the test.
            try { Directory.Delete(m_root, true); } catch (IOException) { }
        }

        private string Out { get { return Path.Combine(m_root, "out"); } }

        private IWriter CreateWriter(string exportType)
        {
            // The DLL and factory names come from the export type: "HTML" gives HTMLWriter.dll and
            // HTMLWriter.HTMLWriterFactory, and "TIFF" gives TIFFWriter.dll the same way.
            string dll = exportType == "TIFF" ? "TIFFWriter" : exportType + "Writer";
            // Writer.xml under XML in the bin folder goes with the DLL path, and the create
            // parameters set the output folder.
            object writer = new MailExaminerManager.MailExaminerManager().CreateInstance(exportType, Path.Combine(BinPath, dll + ".dll"),
                Path.Combine(BinPath, "XML", "Writer.xml"), dll + "." + dll + "Factory", null, null,
                new object[] { new CreateWriterParams { p_strPath = Out } });
            Assert.NotNull(writer);
            IWriter objWriter = (IWriter)writer;
            objWriter.OnExportSuccess += m_saved.Add;
            objWriter.OnExportFailure += m_failed.Add;
            return objWriter;
        }

        private ItemInfo Export(IWriter writer, GenericMessageItem item, string fileName)
        {
            int before = m_saved.Count + m_failed.Count;
            writer.AddItem(new Folder { m_folderPath = "\\Inbox" }, new CreateParams
            {
                objGenericMsgItem = item,
                DestinationFolderPath = Out,
                DestinationFileNameWithoutExtension = fileName,
                TempStorageFolderPath = Path.Combine(m_root, "temp"),
            });
            // Exactly one event must follow each AddItem; none or two fail here.
            Assert.Equal(before + 1, m_saved.Count + m_failed.Count);
            Assert.Empty(m_failed);
            ItemInfo info = m_saved.Last();
            // Backslashes become forward slashes so File.Exists finds the file where / is the
            // separator. The item info in m_saved is changed too, since it is the same object.
            info.SavedFilePath = info.SavedFilePath.Replace('\\', '/');
            Assert.True(File.Exists(info.SavedFilePath), info.SavedFilePath);
            return info;
        }

        private Mail ReadMail(string name, string eml)
        {
            string path = Path.Combine(m_root, name + ".eml");
            // Lines are rewritten with CRLF endings before parsing.
            File.WriteAllText(path, eml.Replace("\n", "\r\n"));
            MailManipulator reader = new MailManipulator();
            // MailHeaderPropertiesMapping fills m_objMail from the file, with temp given for both
            // folder arguments and null for the last.
            Assert.True(reader.MailHeaderPropertiesMapping(path, Path.Combine(m_root, "temp"), Path.Combine(m_root, "temp"), null));
            // The fixed ID gives every mail reader ID R1, which the export test checks in the
            // saved item info.
            reader.m_objMail.m_objMail_ID = new MailID("R1", "MB1", "F1", name);
            return reader.m_objMail;
        }

        private Mail HtmlMailWithTwoAttachments()
        {
            // One HTML part and two attachments, a text file and a base64-encoded binary; the MSG
            // check expects both names.
            return ReadMail("html", "From: Ann Lee <ann@example.com>\nTo: Bob <bob@example.com>\nSubject: Quarterly figures\n" +
                "Date: Mon, 7 Dec 2026 10:00:00 +0000\nMIME-Version: 1.0\nContent-Type: multipart/mixed; boundary=\"b1\"\n\n" +
                "--b1\nContent-Type: text/html; charset=utf-8\n\n<html><body><p>Revenue <b>rose</b> by ten percent.</p></body></html>\n" +
                "--b1\nContent-Type: text/plain; name=\"notes.txt\"\nContent-Disposition: attachment; filename=\"notes.txt\"\n\nalpha\n" +
                "--b1\nContent-Type: application/octet-stream; name=\"data.bin\"\nContent-Disposition: attachment; filename=\"data.bin\"\n" +
                "Content-Transfer-Encoding: base64\n\nAAECAwQ=\n--b1--\n");
        }

        private Mail PlainMail()
        {
            return ReadMail("plain", "From: Bob <bob@example.com>\nTo: Ann Lee <ann@example.com>\nSubject: Lunch\n" +
                "Date: Tue, 8 Dec 2026 12:00:00 +0000\nMIME-Version: 1.0\nContent-Type: text/plain; charset=utf-8\n\nSee you at noon by the river.\n");
        }

        private static Dictionary<string, KeyValuePair<GenericMessageItem, string>> OtherItems()
        {
            // Builds new items on every call, so a test can change one, as the attachment test
            // does, without affecting later calls. Each entry pairs an item with a text expected
            // in its export, and its key doubles as the file name.
            ContactItem contact = new ContactItem { FullName = "Carla Diaz", Email1Address = "carla@example.com", Contact_ID = new ContactID("R1", "MB1", "F2", "c1") };
            AppointmentItem appointment = new AppointmentItem { Subject = "Team meeting", Location = "Room 4", Appointment_ID = new AppointmentID("R1", "MB1", "F3", "a1") };
            TaskItem task = new TaskItem { Subject = "File report", Owner = "Dora", Task_ID = new TaskID("R1", "MB1", "F4", "t1") };
            JournalItem journal = new JournalItem { Subject = "Phone call", Type = "Conversation", Journal_ID = new JournalID("R1", "MB1", "F5", "j1") };
            // The expected text "oat" sits inside the bold group, so the HTML and MSG exports must
            // render the RTF and not just copy it.
            NoteItem note = new NoteItem { Subject = "Buy milk", RTFBody = "{\\rtf1\\ansi Buy {\\b oat} milk\\par}", Note_ID = new NoteID("R1", "MB1", "F6", "n1") };
            return new Dictionary<string, KeyValuePair<GenericMessageItem, string>>
            {
                { "contact", new KeyValuePair<GenericMessageItem, string>(contact, "carla@example.com") },
                { "appointment", new KeyValuePair<GenericMessageItem, string>(appointment, "Room 4") },
                { "task", new KeyValuePair<GenericMessageItem, string>(task, "Dora") },
                { "journal", new KeyValuePair<GenericMessageItem, string>(journal, "Conversation") },
                { "note", new KeyValuePair<GenericMessageItem, string>(note, "oat") },
            };
        }

        [Theory]
        [InlineData("HTML")]
        [InlineData("TIFF")]
        [InlineData("MSG")]
        public void ExportsMailboxItemsAsFilesThroughWriterManager(string exportType)
        {
            IWriter writer = CreateWriter(exportType);
            // The trailing backslash is accepted, and the folder must turn up as an Inbox
            // directory under the output folder, as checked after Release.
            Assert.True(writer.AddFolder(new Folder { m_folderPath = "\\Inbox\\" }));
            ItemInfo html = Export(writer, HtmlMailWithTwoAttachments(), "Quarterly figures");
            ItemInfo plain = Export(writer, PlainMail(), "Lunch");
            // Exports each remaining item under its key as the file name and keeps its saved path
            // by key.
            Dictionary<string, string> others = OtherItems().ToDictionary(p => p.Key, p => Export(writer, p.Value.Key, p.Key).SavedFilePath);
            // Release comes before any file is read, so the writer is done with them.
            writer.Release();

            Assert.Equal("R1", html.ReaderID);
            Assert.True(Directory.Exists(Path.Combine(Out, "Inbox")));
            if (exportType == "HTML")
            {
                string page = File.ReadAllText(html.SavedFilePath);
                Assert.Contains("Quarterly figures", page);
                Assert.Contains("Revenue <b>rose</b>", page);
                Assert.Contains("notes.txt", page);
                Assert.Contains("data.bin", page);
                Assert.Contains("See you at noon by the river.", File.ReadAllText(plain.SavedFilePath));
                foreach (KeyValuePair<string, KeyValuePair<GenericMessageItem, string>> item in OtherItems())
                {
                    Assert.Contains(item.Value.Value, File.ReadAllText(others[item.Key]));
                }
                // The appointment sets no busy status, and its page must show it as Free.
                Assert.Contains("<td nowrap><B>Show time as</B></td><td>Free</td>", File.ReadAllText(others["appointment"]));
            }
            else if (exportType == "TIFF")
            {
                // Every export must be a .tiff with more than 200 dark pixels, which a blank page
                // would not reach.
                foreach (string path in others.Values.Concat(new[] { html.SavedFilePath, plain.SavedFilePath }))
                {
                    Assert.EndsWith(".tiff", path);
                    Assert.True(DarkPixels(path) > 200, path);
                }
            }
            else
            {
                using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(html.SavedFilePath))
                {
                    Assert.Equal("Quarterly figures", msg.Subject);
                    Assert.Contains("rose", msg.BodyHtml);
                    // Names are sorted, so the order in which the writer stored the attachments
                    // does not matter.
                    Assert.Equal(new[] { "data.bin", "notes.txt" }, msg.Attachments.OfType<MsgReader.Outlook.Storage.Attachment>().Select(a => a.FileName).OrderBy(n => n));
                }
                using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(plain.SavedFilePath))
                {
                    Assert.Contains("See you at noon by the river.", msg.BodyText);
                }
                using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(others["contact"]))
                {
                    Assert.Equal("carla@example.com", msg.Contact.Email1EmailAddress);
                }
                // For these four kinds, the expected text is looked for in the message file's HTML
                // body.
                foreach (string key in new[] { "appointment", "task", "journal", "note" })
                {
                    using (MsgReader.Outlook.Storage.Message msg = new MsgReader.Outlook.Storage.Message(others[key]))
                    {
                        Assert.Contains(OtherItems()[key].Value, msg.BodyHtml);
                    }
                }
            }
        }

        /// <summary>Counts the dark pixels of the TIFF's first page (827 wide, an A4 page at 100 dpi).</summary>
        private static int DarkPixels(string path)
        {
            using (Tiff tiff = Tiff.Open(path, "r"))
            {
                Assert.Equal(827, tiff.GetField(TiffTag.IMAGEWIDTH)[0].ToInt());
                int height = tiff.GetField(TiffTag.IMAGELENGTH)[0].ToInt();
                // Each byte of a row below 128 counts once, so the total counts bytes of scanline
                // data; it equals the pixel count only where each pixel takes one byte.
                byte[] line = new byte[tiff.ScanlineSize()];
                int dark = 0;
                for (int y = 0; y < height; y++)
                {
                    tiff.ReadScanline(line, y);
                    dark += line.Count(b => b < 128);
                }
                return dark;
            }
        }

        [Fact]
        public void UnsafeCharactersInTheFileNameBecomeUnderscores()
        {
            IWriter writer = CreateWriter("HTML");
            ItemInfo info = Export(writer, PlainMail(), "Re: Lunch? <today>");
            // Colon, question mark and angle brackets each become an underscore while spaces stay:
            // "Re: Lunch? <today>" becomes "Re_ Lunch_ _today_" plus ".html".
            Assert.Equal("Re_ Lunch_ _today_.html", Path.GetFileName(info.SavedFilePath));
        }

        [Fact]
        public void AnOverlongPathIsShortenedAndReportedAsChanged()
        {
            IWriter writer = CreateWriter("HTML");
            // A 300-character name must be cut so that the whole path is at most 254 characters.
            // The .html extension is kept and FileNameChanged is set.
            ItemInfo info = Export(writer, PlainMail(), new string('x', 300));
            Assert.True(info.FileNameChanged);
            Assert.True(info.SavedFilePath.Length <= 254, info.SavedFilePath.Length.ToString());
            Assert.EndsWith(".html", info.SavedFilePath);
        }

        [Theory]
        [InlineData("HTML", "Lunch(1).html")]
        [InlineData("TIFF", "Lunch_1.tiff")]
        [InlineData("MSG", "task(1).msg")]
        public void ANameThatAlreadyExistsGetsANumber(string exportType, string expected)
        {
            IWriter writer = CreateWriter(exportType);
            // MSG uses the task item; the other types use the plain mail.
            GenericMessageItem item = exportType == "MSG" ? OtherItems()["task"].Key : PlainMail();
            string name = exportType == "MSG" ? "task" : "Lunch";
            ItemInfo first = Export(writer, item, name);
            ItemInfo second = Export(writer, item, name);
            Assert.NotEqual(first.SavedFilePath, second.SavedFilePath);
            Assert.Equal(expected, Path.GetFileName(second.SavedFilePath));
        }

        [Fact]
        public void AnMsgSaveThatKeepsFailingWhileDiskFullContinueIsSetEndsAsAFailure()
        {
            IWriter writer = CreateWriter("MSG");
            // The property is set by reflection on the writer's own type, not through IWriter.
            writer.GetType().GetProperty("DiskFullContinue").SetValue(writer, true);
            Mail mail = PlainMail();
            // Deleting the mail's EML file makes every MSG save attempt fail.
            File.Delete(mail.m_strEMLFilePath);
            // Runs on a task so that a save that keeps retrying shows up as a timeout after 30
            // seconds instead of hanging the test.
            System.Threading.Tasks.Task add = System.Threading.Tasks.Task.Run(() => writer.AddItem(new Folder { m_folderPath = "\\Inbox" },
                new CreateParams { objGenericMsgItem = mail, DestinationFolderPath = Out, DestinationFileNameWithoutExtension = "Lunch", TempStorageFolderPath = Path.Combine(m_root, "temp") }));
            Assert.True(add.Wait(TimeSpan.FromSeconds(30)), "the writer still retries the save");
            // Giving up must raise exactly one failure event.
            Assert.Single(m_failed);
        }

        [Fact]
        public void AttachmentsOfAnItemGoToAFolderNamedAfterItsPage()
        {
            TaskItem task = (TaskItem)OtherItems()["task"].Key;
            // The four bytes are read back below as the text the test expects.
            task.Attachments.Add(new TORTEZA.SysMessagingItems.Attachment { FileName = "plan.txt", AsArray = new byte[] { 80, 76, 65, 78 } });
            ItemInfo info = Export(CreateWriter("HTML"), task, "task");
            // The attachment goes into a folder named like the page, "task", inside the output
            // folder.
            string saved = Path.Combine(Out, "task", "plan.txt");
            Assert.Equal("PLAN", File.ReadAllText(saved));
            // The link joins the folder and the file name with a backslash, whatever the
            // platform's separator.
            Assert.Contains("<a href= '" + Path.Combine(Out, "task") + "\\plan.txt'>plan.txt</a>", File.ReadAllText(info.SavedFilePath));
        }
    }
}

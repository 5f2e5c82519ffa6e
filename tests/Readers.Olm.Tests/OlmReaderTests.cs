/*
 * Tests an Outlook for Mac (.olm) reader against small archives built in memory as zips of stored
 * entries. OlmFixture writes each archive to its own temp directory and creates the reader in one
 * of two ways: directly through the factory, or through the manager from the DLL and class named
 * in XML\Reader.xml. It attaches handlers that collect every raised mailbox, folder, mail,
 * attachment, item and folder completion into lists. Each test calls Scan first and then calls the
 * Get methods with IDs taken from those lists, so the handlers must be attached before Scan.
 * Dispose deletes the temp directory and everything the reader wrote there.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.OLMReader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Readers.Olm.Tests
{
    /// <summary>Builds small .olm archives (zips of stored entries) and records what a reader raises.</summary>
    internal class OlmFixture : IDisposable
    {
        /// <summary>
        /// Passed as the access key to every reader created here, the resumed one included.
        /// </summary>
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// The mail entries and the attachment entry are placed under this prefix, and the tests
        /// expect a folder named "Inbox" from it.
        /// </summary>
        internal const string INBOX = "Local/com.microsoft.__Messages/Inbox/";
        /// <summary>
        /// Attachment content; raised and fetched attachments are compared with it byte for byte
        /// through Assert.Equal.
        /// </summary>
        internal static readonly byte[] DATA = { 0, 1, 2, 3, 4, 255 };

        /// <summary>
        /// Unique for each fixture, so tests running in parallel do not share files.
        /// </summary>
        internal readonly string m_strDir;
        /// <summary>
        /// Destination passed to each reader, and the parent of the ICS files checked by the deep
        /// scan test.
        /// </summary>
        internal readonly string m_strDest;
        /// <summary>
        /// These lists are filled only by the handlers that Listen attaches, each under a lock on
        /// the fixture.
        /// </summary>
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<TORTEZA.SysMessagingItems.Attachment> Attachments = new List<TORTEZA.SysMessagingItems.Attachment>();
        /// <summary>
        /// Contacts, appointments, tasks and notes all land here, so Item&lt;T&gt; picks them out
        /// by type.
        /// </summary>
        internal readonly List<GenericMessageItem> Items = new List<GenericMessageItem>();
        /// <summary>
        /// One entry per folder completion event, which gives five for the full archive.
        /// </summary>
        internal readonly List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();

        internal OlmFixture()
        {
            // The "N" format gives 32 hex digits with no dashes.
            m_strDir = Path.Combine(Path.GetTempPath(), "olmtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            // Creating the output folder also creates m_strDir above it.
            Directory.CreateDirectory(m_strDest);
        }

        /// <summary>One mail XML entry; p_strAttachUrl names an attachment entry of the archive, or null.</summary>
        internal static string MailXml(string p_strSubject, string p_strFrom, string p_strSent, string p_strBody, string p_strAttachUrl)
        {
            // Values are concatenated without XML escaping, so callers pass text with no markup
            // characters. The attachment list element is emitted only when a URL is given.
            return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><emails><email>"
                + "<OPFMessageCopySubject>" + p_strSubject + "</OPFMessageCopySubject>"
                + "<OPFMessageCopySentTime>" + p_strSent + "</OPFMessageCopySentTime>"
                + "<OPFMessageCopyFromAddresses><emailAddress OPFContactEmailAddressAddress=\"" + p_strFrom + "\" OPFContactEmailAddressName=\"Alice Smith\"/></OPFMessageCopyFromAddresses>"
                + "<OPFMessageCopyToAddresses><emailAddress OPFContactEmailAddressAddress=\"bob@example.com\"/></OPFMessageCopyToAddresses>"
                + "<OPFMessageCopyBody>" + p_strBody + "</OPFMessageCopyBody>"
                + (p_strAttachUrl == null ? "" : "<OPFMessageCopyAttachmentList><messageAttachment OPFAttachmentURL=\"" + p_strAttachUrl
                    + "\" OPFAttachmentName=\"data.bin\" OPFAttachmentContentExtension=\"bin\"/></OPFMessageCopyAttachmentList>")
                + "</email></emails>";
        }

        /// <summary>
        /// An archive with an Inbox of two mails (the first with an attachment, the second with a non-ASCII
        /// subject), one contact, one appointment, one task and one note. Attachment files precede the mails
        /// that name them, as in the archives the program reads; a directory entry closes the archive.
        /// </summary>
        internal static List<KeyValuePair<string, byte[]>> Archive()
        {
            List<KeyValuePair<string, byte[]>> objEntries = new List<KeyValuePair<string, byte[]>>();
            // The attachment list of the first mail points at this exact entry name, which the
            // reader resolves inside the same archive.
            string strAttach = INBOX + "com.microsoft.__Attachments/data_1.bin";
            // This comes before the mail that names it, matching the order the summary describes.
            Add(objEntries, strAttach, DATA);
            Add(objEntries, INBOX + "__message_attachment__1.xml", MailXml("Quarterly figures", "alice@example.com", "2020-03-03T10:00:00", "Hello Bob, figures attached.", strAttach));
            // The non-ASCII subject checks that UTF-8 content comes through unchanged. The search
            // in the truncation test also passes over this mail's text.
            Add(objEntries, INBOX + "__message_attachment__2.xml", MailXml("Grüße aus Köln", "bob@example.com", "2020-03-04T11:30:00", "No attachment here.", null));
            Add(objEntries, "Local/Address Book/Contacts.xml", "<contacts><contact><OPFContactCopyFirstName>Carol</OPFContactCopyFirstName><OPFContactCopyLastName>Jones</OPFContactCopyLastName>"
                + "<OPFContactCopyDefaultEmailAddress><contactEmailAddress OPFContactEmailAddressAddress=\"carol@example.com\"/></OPFContactCopyDefaultEmailAddress></contact></contacts>");
            Add(objEntries, "Local/Calendar/Calendar.xml", "<appointments><appointment><OPFCalendarEventCopySummary>Budget review</OPFCalendarEventCopySummary>"
                + "<OPFCalendarEventCopyTimeZone>(UTC) Coordinated Universal Time</OPFCalendarEventCopyTimeZone>"
                + "<OPFCalendarEventCopyStartTime>2020-03-05T09:00:00</OPFCalendarEventCopyStartTime><OPFCalendarEventCopyEndTime>2020-03-05T10:00:00</OPFCalendarEventCopyEndTime>"
                + "<OPFCalendarEventCopyLocation>Room 4</OPFCalendarEventCopyLocation><OPFCalendarEventGetIsPrivate>0</OPFCalendarEventGetIsPrivate><OPFCalendarEventCopyFreeBusyStatus>2</OPFCalendarEventCopyFreeBusyStatus></appointment></appointments>");
            Add(objEntries, "Local/Tasks/Tasks.xml", "<tasks><task><OPFTaskCopyName>File the report</OPFTaskCopyName><OPFTaskGetPriority>1</OPFTaskGetPriority>"
                + "<OPFTaskCopyCompletedDateTime>2020-03-06T12:00:00</OPFTaskCopyCompletedDateTime></task></tasks>");
            Add(objEntries, "Local/Notes/Notes.xml", "<notes><note><OPFNoteCopyTitle>Shopping</OPFNoteCopyTitle><OPFNoteCopyNonHTMLText>Milk and bread</OPFNoteCopyNonHTMLText></note></notes>");
            // A zero-length entry whose name ends in a slash. Its CRC works out to 0, because
            // Crc32 of no bytes is ~0xFFFFFFFF.
            Add(objEntries, "Local/", new byte[0]);
            return objEntries;
        }

        internal static void Add(List<KeyValuePair<string, byte[]>> p_objEntries, string p_strName, string p_strText)
        {
            // Encoding.UTF8.GetBytes writes no byte order mark, so each XML entry starts directly
            // with its declaration.
            Add(p_objEntries, p_strName, Encoding.UTF8.GetBytes(p_strText));
        }

        internal static void Add(List<KeyValuePair<string, byte[]>> p_objEntries, string p_strName, byte[] p_bytData)
        {
            p_objEntries.Add(new KeyValuePair<string, byte[]>(p_strName, p_bytData));
        }

        /// <summary>Writes the entries as a zip of stored (uncompressed) entries with UTF-8 names, then its central directory.</summary>
        internal static byte[] Zip(List<KeyValuePair<string, byte[]>> p_objEntries)
        {
            // Local headers and data go into objZip. Central records build up separately in
            // objCentral and are appended once all entries are written.
            MemoryStream objZip = new MemoryStream();
            MemoryStream objCentral = new MemoryStream();
            BinaryWriter objOut = new BinaryWriter(objZip);
            BinaryWriter objDir = new BinaryWriter(objCentral);
            foreach (KeyValuePair<string, byte[]> objEntry in p_objEntries)
            {
                byte[] bytName = Encoding.UTF8.GetBytes(objEntry.Key);
                // Computed once and written into both the local header and the central record.
                uint uiCrc = Crc32(objEntry.Value);
                // The local header's position, recorded here so the central record can point back
                // at it.
                uint uiOffset = (uint)objZip.Position;
                objOut.Write(0x04034B50u);
                Header(objOut, uiCrc, objEntry.Value.Length, bytName.Length);
                objOut.Write(bytName);
                // Method 0 stores the data as is, so the XML text appears in the zip bytes
                // unchanged.
                objOut.Write(objEntry.Value);
                objDir.Write(0x02014B50u);
                objDir.Write((ushort)20);
                Header(objDir, uiCrc, objEntry.Value.Length, bytName.Length);
                objDir.Write(new byte[8]);
                objDir.Write(uiOffset);
                objDir.Write(bytName);
            }
            // The central directory starts right after the last entry's data.
            uint uiDirOffset = (uint)objZip.Position;
            objOut.Write(objCentral.ToArray());
            // End of central directory record. The 0u covers the two ushort disk numbers, followed
            // by the entry count twice, the directory size, its offset and a zero comment length.
            objOut.Write(0x06054B50u);
            objOut.Write(0u);
            // Cast to ushort, so the count is right only up to 65535 entries; the archives here
            // have eight.
            objOut.Write((ushort)p_objEntries.Count);
            objOut.Write((ushort)p_objEntries.Count);
            objOut.Write((uint)objCentral.Length);
            objOut.Write(uiDirOffset);
            objOut.Write((ushort)0);
            return objZip.ToArray();
        }

        /// <summary>Version 2.0, flag bit 11 (UTF-8 names), method 0 (stored), a fixed time and date, CRC, sizes, name length, no extra field.</summary>
        private static void Header(BinaryWriter p_objOut, uint p_uiCrc, int p_iSize, int p_iNameLength)
        {
            p_objOut.Write((ushort)20);
            p_objOut.Write((ushort)0x0800);
            p_objOut.Write((ushort)0);
            p_objOut.Write((ushort)0);
            p_objOut.Write((ushort)0x5063);
            p_objOut.Write(p_uiCrc);
            // Since nothing is compressed, the size is written for both the compressed and the
            // uncompressed size.
            p_objOut.Write(p_iSize);
            p_objOut.Write(p_iSize);
            p_objOut.Write((ushort)p_iNameLength);
            p_objOut.Write((ushort)0);
        }

        private static uint Crc32(byte[] p_bytData)
        {
            // Standard CRC-32: start from all ones, shift bit by bit with the reflected polynomial
            // 0xEDB88320, then complement the result.
            uint uiCrc = 0xFFFFFFFF;
            foreach (byte b in p_bytData)
            {
                uiCrc ^= b;
                for (int i = 0; i < 8; i++)
                {
                    uiCrc = (uiCrc & 1) != 0 ? (uiCrc >> 1) ^ 0xEDB88320 : uiCrc >> 1;
                }
            }
            return ~uiCrc;
        }

        /// <summary>
        /// The name is relative to m_strDir. Any existing file of that name is overwritten, and the
        /// full path is returned for use as the reader's source.
        /// </summary>
        internal string Write(string p_strName, byte[] p_bytData)
        {
            string strPath = Path.Combine(m_strDir, p_strName);
            File.WriteAllBytes(strPath, p_bytData);
            return strPath;
        }

        /// <summary>
        /// Goes through the factory directly and attaches the collecting handlers before returning,
        /// so a Scan right afterwards is recorded.
        /// </summary>
        internal IReader2 Create(string p_strSource)
        {
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            return Listen(new OLMReaderFactory().CreateInstance(objParam, KEY));
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml,
        /// created through the manager's CreateInstance with the create parameters and the access key.
        /// </summary>
        internal static IReader2 CreateThroughManager(string p_strSource, string p_strDest)
        {
            // Reader.xml is looked up in an XML folder next to the test assembly, and the DLL
            // named in it is resolved against that same folder.
            string strBin = Path.GetDirectoryName(typeof(OlmFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // The Reader entry must exist, since its Dll and ClassName attributes are read without
            // a check.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='Microsoft Outlook for Mac']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = p_strDest;
            // The object array holds the same create parameters and key that Create passes to the
            // factory. "md5" and "case1" are passed exactly as written.
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            // The manager returns an object, so the cast requires that the named class produces an
            // IReader2.
            return (IReader2)objReader;
        }

        /// <summary>
        /// Each handler casts to the expected type, so an event carrying another type throws inside
        /// that handler. The lock keeps the list adds serialized if events come from several
        /// threads. Attaching twice to the same reader would record every object twice.
        /// </summary>
        internal IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => { lock (this) Attachments.Add((TORTEZA.SysMessagingItems.Attachment)o); };
            p_objReader.eventContactFound += o => { lock (this) Items.Add(o); };
            p_objReader.eventCalendarFound += o => { lock (this) Items.Add(o); };
            p_objReader.eventTaskFound += o => { lock (this) Items.Add(o); };
            p_objReader.eventNoteFound += o => { lock (this) Items.Add(o); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) Completions.Add(o); };
            return p_objReader;
        }

        /// <summary>
        /// Normal mode with a single pool thread. All other ScanParams fields keep their defaults,
        /// and tests change them on the returned object.
        /// </summary>
        internal static ScanParams Quick()
        {
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            return objParams;
        }

        /// <summary>
        /// Returns the first collected item of that type, or null when none was raised.
        /// </summary>
        internal T Item<T>() where T : GenericMessageItem
        {
            return (T)Items.Find(o => o is T);
        }

        public void Dispose()
        {
            // Only an IOException is swallowed. Any other failure to delete propagates out of the
            // using block.
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class OlmReaderTests
    {
        [Fact]
        public void Scan_raises_folders_mails_attachments_and_items_then_serves_and_resumes()
        {
            using (OlmFixture f = new OlmFixture())
            {
                string strSource = f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive()));
                // The manager path does not attach handlers, so Listen is called here.
                IReader2 objReader = f.Listen(OlmFixture.CreateThroughManager(strSource, f.m_strDest));
                Assert.True(objReader.Scan(OlmFixture.Quick()));

                // The mailbox name is expected to be the source file name without its extension.
                Assert.Equal("Archive", Assert.Single(f.Mailboxes).m_strMailboxName);
                // Folders come in archive order; those of the XML item files are named in lower case.
                Assert.Equal(new[] { "Inbox", "address book", "calendar", "tasks", "notes" }, f.Folders.ConvertAll(o => o.m_strFolderName).ToArray());
                Assert.Equal(2, f.Mails.Count);
                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
                Assert.NotNull(objFirst);
                Assert.NotNull(objSecond);
                Assert.Equal("alice@example.com", objFirst.SenderEmailAddress);
                Assert.Equal("Alice Smith", objFirst.SenderName);
                // Converting to UTC expects the offset-free 10:00 sent time to come back as 10:00
                // UTC on any machine.
                Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
                Assert.Equal("Hello Bob, figures attached.", objFirst.Body);
                TORTEZA.SysMessagingItems.Attachment objAttachment = Assert.Single(f.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(OlmFixture.DATA, objAttachment.AsArray);
                Assert.Equal("Carol", f.Item<ContactItem>().FirstName);
                Assert.Equal("carol@example.com", f.Item<ContactItem>().Email1Address);
                Assert.Equal("Budget review", f.Item<AppointmentItem>().Subject);
                Assert.Equal("Room 4", f.Item<AppointmentItem>().Location);
                Assert.Equal("File the report", f.Item<TaskItem>().Subject);
                Assert.Equal("Milk and bread", f.Item<NoteItem>().Body);
                // One completion for each of the five folders listed above.
                Assert.Equal(5, f.Completions.Count);

                // On demand: one mail, the folder's items again, one attachment.
                Mail objAgain = objReader.GetMail(objFirst.m_objMailID);
                Assert.Equal("Quarterly figures", objAgain.Subject);
                // Cleared so the count below covers only the mails that GetFolderItems raises
                // again.
                f.Mails.Clear();
                Folder objInbox = f.Folders.Find(o => o.m_strFolderName == "Inbox");
                // The return value is the number of items raised for the folder, which is both
                // Inbox mails.
                Assert.Equal(2u, objReader.GetFolderItems(objInbox.m_objFolderID));
                Assert.Equal(2, f.Mails.Count);
                Assert.Equal(OlmFixture.DATA, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

                // Saved state resumes in a new reader.
                string strState = Path.Combine(f.m_strDir, "state.bin");
                Assert.True(objReader.Serialize(strState));
                CreateParam objResume = new CreateParam();
                objResume.m_strSourcePath = strSource;
                objResume.m_strDestinationPath = f.m_strDest;
                // Setting this path makes the factory restore the saved state instead of starting
                // empty.
                objResume.m_strDeSerialiseFilePath = strState;
                IReader2 objResumed = new OLMReaderFactory().CreateInstance(objResume, OlmFixture.KEY);
                // The restored reader keeps the original's GUID and serves a mail by its ID
                // without a new scan. No handlers are attached to it.
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
                Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMailID).Subject);
            }
        }

        [Fact]
        public void Contacts_calendar_tasks_and_notes_are_read_again_by_their_ids()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                Assert.True(objReader.Scan(OlmFixture.Quick()));
                GetParams objGet = new GetParams();

                Assert.Equal("Jones", objReader.GetContact(objGet, f.Item<ContactItem>().Contact_ID).LastName);
                // Returns the number of contacts raised for the given IDs.
                Assert.Equal(1u, objReader.GetContactList(objGet, new[] { f.Item<ContactItem>().Contact_ID }));
                AppointmentItem objAppointment = objReader.GetCalendar(objGet, f.Item<AppointmentItem>().Appointment_ID);
                Assert.Equal("Budget review", objAppointment.Subject);
                // The appointment runs from 09:00 to 10:00 in the archive.
                Assert.Equal(TimeSpan.FromHours(1), objAppointment.End - objAppointment.Start);
                // A completion date marks the task complete.
                TaskItem objTask = objReader.GetTask(objGet, f.Item<TaskItem>().Task_ID);
                Assert.Equal("File the report", objTask.Subject);
                Assert.True(objTask.Complete);
                Assert.Equal(TORTEZA.SysMessagingItems.Status.Completed, objTask.Status);
                Assert.Equal("Shopping", objReader.GetNote(objGet, f.Item<NoteItem>().Note_ID).Subject);
            }
        }

        [Fact]
        public void A_folder_asked_for_without_get_params_raises_its_appointments()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                Assert.True(objReader.Scan(OlmFixture.Quick()));
                AppointmentID objID = f.Item<AppointmentItem>().Appointment_ID;
                // Cleared so the Single check below sees only what GetFolderItems raises.
                f.Items.Clear();

                Assert.Equal(1u, objReader.GetFolderItems(f.Folders.Find(o => o.m_strFolderName == "calendar").m_objFolderID));
                Assert.Equal("Budget review", Assert.IsType<AppointmentItem>(Assert.Single(f.Items)).Subject);
                // A null GetParams is accepted here, unlike the GetParams object used in the
                // previous test.
                Assert.Equal("Budget review", objReader.GetCalendar(null, objID).Subject);
            }
        }

        [Fact]
        public void GetAttachmentsFromAttachmentIds_raises_the_attachments_asked_for()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                // The result is not checked; the test relies only on the raised attachment.
                objReader.Scan(OlmFixture.Quick());
                AttachmentID objID = Assert.Single(f.Attachments).Attachment_ID;
                f.Attachments.Clear();

                // The return value counts the attachments raised again for the given IDs.
                Assert.Equal(1u, objReader.GetAttachmentsFromAttachmentIds(new[] { objID }));
                Assert.Equal(OlmFixture.DATA, Assert.Single(f.Attachments).AsArray);
            }
        }

        [Fact]
        public void A_truncated_archive_keeps_the_entries_before_the_cut()
        {
            using (OlmFixture f = new OlmFixture())
            {
                byte[] bytZip = OlmFixture.Zip(OlmFixture.Archive());
                // Cut inside the second mail's XML: that mail no longer parses, the first one stays.
                int iCut = Encoding.UTF8.GetString(bytZip).IndexOf("No attachment here.");
                // Everything from the cut onward is lost: the rest of the second mail, the
                // contact, calendar, task and note entries, and the central directory. That is why
                // Items stays empty.
                Array.Resize(ref bytZip, iCut);
                IReader2 objReader = f.Create(f.Write("Cut.olm", bytZip));
                Assert.True(objReader.Scan(OlmFixture.Quick()));

                Assert.Equal("Quarterly figures", Assert.Single(f.Mails).Subject);
                Assert.Equal(OlmFixture.DATA, Assert.Single(f.Attachments).AsArray);
                Assert.Empty(f.Items);
            }
        }

        [Fact]
        public void An_empty_file_is_not_scanned()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Empty.olm", new byte[0]));
                // Scan returns false for a zero-length source, yet the mailbox event is still
                // raised once and no folder is raised.
                Assert.False(objReader.Scan(OlmFixture.Quick()));
                Assert.Single(f.Mailboxes);
                Assert.Empty(f.Folders);
            }
        }

        [Fact]
        public void An_attachment_filter_excluding_all_keeps_the_attachment_without_its_bytes()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                ScanParams objParams = OlmFixture.Quick();
                objParams.m_objGetParams = new GetParams();
                objParams.m_objGetParams.AttachFilter = new AttachFilterOptions();
                // Every attachment is excluded from content extraction.
                objParams.m_objGetParams.AttachFilter.ExcludeAll = true;
                Assert.True(objReader.Scan(objParams));

                TORTEZA.SysMessagingItems.Attachment objAttachment = Assert.Single(f.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                // The attachment is still raised with its name, but it carries no bytes.
                Assert.Null(objAttachment.AsArray);
            }
        }

        [Fact]
        public void Only_the_selected_item_kinds_are_read()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                ScanParams objParams = OlmFixture.Quick();
                objParams.m_ObjScanObjectList = new CheckItemType();
                // Only the contact flag is set on the selection.
                objParams.m_ObjScanObjectList.bCkhContact = true;
                Assert.True(objReader.Scan(objParams));

                Assert.Empty(f.Mails);
                Assert.Empty(f.Attachments);
                Assert.IsType<ContactItem>(Assert.Single(f.Items));
                // The contact is still raised, and of all the folders only the address book
                // appears.
                Assert.Equal("address book", Assert.Single(f.Folders).m_strFolderName);
            }
        }

        [Fact]
        public void Deep_scan_writes_each_mail_as_eml_and_each_appointment_as_ics()
        {
            using (OlmFixture f = new OlmFixture())
            {
                IReader2 objReader = f.Create(f.Write("Archive.olm", OlmFixture.Zip(OlmFixture.Archive())));
                ScanParams objParams = OlmFixture.Quick();
                // Deep scan writes files under the destination, which the paths below point to.
                objParams.m_objMode = Mode.Deepscan;
                Assert.True(objReader.Scan(objParams));

                string strEml = File.ReadAllText(f.Mails.Find(m => m.Subject == "Quarterly figures").m_strEMLFilePath);
                Assert.Contains("Subject: Quarterly figures", strEml);
                // The EML is expected to include the attachment's part, referenced by its file
                // name.
                Assert.Contains("filename=data.bin", strEml);
                string strIcs = f.Item<AppointmentItem>().ICSPath;
                // The ICS file is written inside the destination passed at creation.
                Assert.StartsWith(f.m_strDest, strIcs);
                Assert.Contains("SUMMARY:Budget review", File.ReadAllText(strIcs));
            }
        }
    }
}

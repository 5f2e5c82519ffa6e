using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.NSFReader;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using CheckItemType = TORTEZA.MailExaminerCommon.CheckItemType;

namespace Readers.Nsf.Tests
{
    /// <summary>Writes small Notes databases as DXL (what the Notes client stand-in opens) and records what a reader raises.</summary>
    internal class NsfFixture : IDisposable
    {
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        internal const string INBOX = "F0000000000000000000000000000001";

        internal readonly string m_strDir;
        internal readonly string m_strDest;
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<ContactItem> Contacts = new List<ContactItem>();
        internal readonly List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();

        internal NsfFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "nsftest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        internal static string Item(string p_strName, string p_strValue)
        {
            return "<item name='" + p_strName + "'>" + p_strValue + "</item>";
        }

        internal static string Text(string p_strName, string p_strText)
        {
            return Item(p_strName, "<text>" + p_strText + "</text>");
        }

        /// <summary>A document with its note id, its folder and its items.</summary>
        internal static string Document(string p_strForm, string p_strNoteId, string p_strFolder, params string[] p_arrItems)
        {
            return "<document form='" + p_strForm + "'><noteinfo noteid='" + p_strNoteId + "' unid='D00000000000000000000000000" + p_strNoteId.PadLeft(5, '0') + "'>"
                + "<created><datetime>20200301T080000,00+00</datetime></created></noteinfo>"
                + Item("$FolderRefs", "<text>" + p_strFolder + "</text>") + string.Concat(p_arrItems) + "</document>";
        }

        /// <summary>Two mails in ($Inbox): one with a body and a binary attachment, one with a non-ASCII subject and none; an empty folder "Projects".</summary>
        internal static string TwoMails(params string[] p_arrMore)
        {
            return "<?xml version='1.0' encoding='utf-8'?><database xmlns='http://www.lotus.com/dxl' version='8.5' replicaid='85257A1B00112233' title='Mail'>"
                + "<folder name='($Inbox)'><noteinfo noteid='1f2' unid='" + INBOX + "'/></folder>"
                + "<folder name='Projects'><noteinfo noteid='1f6' unid='F0000000000000000000000000000002'/></folder>"
                + Document("Memo", "8f6", INBOX, Text("Subject", "Quarterly figures"), Text("From", "Alice Smith"), Text("INetFrom", "alice@example.com"),
                    Text("SendTo", "bob@example.com"), Item("DeliveredDate", "<datetime>20200303T100000,00+00</datetime>"),
                    Item("Body", "<richtext><par>Hello Bob, figures attached.</par></richtext>"),
                    Item("$FILE", "<object><file name='data.bin'><filedata>AAECAwT/</filedata></file></object>"))
                + Document("Memo", "8fa", INBOX, Text("Subject", "Grüße aus Köln"), Text("From", "Bob"), Text("INetFrom", "bob@example.com"),
                    Text("SendTo", "alice@example.com"), Item("PostedDate", "<datetime>20200304T113000,00+00</datetime>"),
                    Item("Body", "<richtext><par>No attachment here.</par></richtext>"))
                + string.Concat(p_arrMore) + "</database>";
        }

        internal string Write(string p_strName, string p_strText)
        {
            string strPath = Path.Combine(m_strDir, p_strName);
            File.WriteAllBytes(strPath, Encoding.UTF8.GetBytes(p_strText));
            return strPath;
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml,
        /// created through the manager's CreateInstance with the create parameters and the access key.
        /// </summary>
        internal IReader2 CreateThroughManager(string p_strSource)
        {
            string strBin = Path.GetDirectoryName(typeof(NsfFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='Lotus Notes']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return Listen((IReader2)objReader);
        }

        internal IReader2 Create(string p_strSource)
        {
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            return Listen(new NSFFactory().CreateInstance(objParam, KEY));
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eventContactFound += o => { lock (this) Contacts.Add((ContactItem)o); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) Completions.Add(o); };
            return p_objReader;
        }

        /// <summary>The Advance scan, all item types, with the given object filter (null: the reader's default).</summary>
        internal static ScanParams Advance(FilterOption p_objFilter = null)
        {
            CheckItemType objTypes = new CheckItemType();
            objTypes.bChkAll = true;
            GetParams objGet = new GetParams();
            objGet.ObjectFilter = p_objFilter;
            return new ScanParams(ScanType.Advance, 1, Mode.NORMAL, objTypes, objGet);
        }

        public void Dispose()
        {
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class NsfReaderTests
    {
        [Fact]
        public void Scan_raises_mailbox_folders_and_mails_then_serves_and_resumes()
        {
            using (NsfFixture f = new NsfFixture())
            {
                string strSource = f.Write("mail.nsf", NsfFixture.TwoMails());
                IReader2 objReader = f.CreateThroughManager(strSource);
                Assert.True(objReader.Scan(NsfFixture.Advance()));

                Assert.Equal("mail.nsf", Assert.Single(f.Mailboxes).m_strMailboxName);
                Assert.Equal(new[] { "Inbox", "Projects" }, f.Folders.Select(x => x.m_strFolderName).OrderBy(x => x).ToArray());
                Folder objInbox = f.Folders.Find(x => x.m_strFolderName == "Inbox");
                Assert.Equal(2, f.Mails.Count);
                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                Mail objSecond = f.Mails.Find(m => m.Subject == "Grüße aus Köln");
                Assert.NotNull(objFirst);
                Assert.NotNull(objSecond);
                Assert.Equal("Alice Smith", objFirst.SenderName);
                Assert.Contains("alice@example.com", objFirst.SenderEmailAddress);
                Assert.Contains("bob@example.com", objFirst.To);
                Assert.Equal(new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc), objFirst.SentOn.ToUniversalTime());
                Assert.Equal(new DateTime(2020, 3, 4, 11, 30, 0, DateTimeKind.Utc), objSecond.SentOn.ToUniversalTime());
                Assert.Contains("Hello Bob, figures attached.", objFirst.Body);
                Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objAttachment.AsArray);
                Assert.Empty(objSecond.Attachments);
                Assert.Equal("No attachment here.", objSecond.Body.Trim());
                Assert.Equal(2u, f.Completions.Single(c => c.m_objFolderID.m_strFolderID == objInbox.m_objFolderID.m_strFolderID).m_uiFolderItemsCnt);
                Assert.Equal(0u, f.Completions.Single(c => c.m_objFolderID.m_strFolderID != objInbox.m_objFolderID.m_strFolderID).m_uiFolderItemsCnt);

                // On demand: one mail, the folder's items again, one attachment.
                Assert.Equal("Quarterly figures", objReader.GetMail(objFirst.m_objMail_ID).Subject);
                f.Mails.Clear();
                Assert.Equal(2u, objReader.GetFolderItems(new GetParams(), objInbox.m_objFolderID));
                Assert.Equal(2, f.Mails.Count);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objReader.GetAttachment(objAttachment.Attachment_ID).AsArray);

                // Saved state resumes in a new reader.
                string strState = Path.Combine(f.m_strDir, "state.bin");
                Assert.True(objReader.Serialize(strState));
                CreateParam objResume = new CreateParam();
                objResume.m_strDestinationPath = f.m_strDest;
                objResume.m_strDeSerialiseFilePath = strState;
                IReader2 objResumed = new NSFFactory().CreateInstance(objResume, NsfFixture.KEY);
                Assert.Equal(objReader.GetReaderGuid(), objResumed.GetReaderGuid());
                Assert.Equal(strSource, objResume.m_strSourcePath);
                Assert.Equal("Grüße aus Köln", objResumed.GetMail(objSecond.m_objMail_ID).Subject);
            }
        }
    
        [Fact]
        public void In_HTML_mode_the_body_and_attachments_come_from_the_notes_reader()
        {
            using (NsfFixture f = new NsfFixture())
            {
                FilterOption objFilter = new FilterOption();
                objFilter.bIsHTML = true;
                IReader2 objReader = f.Create(f.Write("mail.nsf", NsfFixture.TwoMails()));
                Assert.True(objReader.Scan(NsfFixture.Advance(objFilter)));

                Mail objFirst = f.Mails.Find(m => m.Subject == "Quarterly figures");
                Assert.Contains("<p>Hello Bob, figures attached.</p>", objFirst.HTMLBody);
                Attachment objAttachment = (Attachment)Assert.Single(objFirst.Attachments);
                Assert.Equal("data.bin", objAttachment.FileName);
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, objAttachment.AsArray);
                // The notes reader's temporary EML is removed once read; the kept EML is the one written for the mail.
                Assert.Equal(2, Directory.GetFiles(f.m_strDest, "*.eml").Length);
                // With DXLAttachment on (App.config), the attached file is also saved from the document's DXL export.
                Assert.Equal(new byte[] { 0, 1, 2, 3, 4, 255 }, File.ReadAllBytes(Path.Combine(Path.Combine(f.m_strDest, "AttachFolder"), "data.bin")));
            }
        }

        [Fact]
        public void A_one_day_mail_date_range_converts_the_mail_of_that_day()
        {
            using (NsfFixture f = new NsfFixture())
            {
                DateTime dtDay = new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc).ToLocalTime().Date;
                FilterOption objFilter = new FilterOption();
                objFilter.bIsEmailFilter = true;
                objFilter.ObjDateMailFrom = dtDay;
                objFilter.ObjDateMailTo = dtDay;
                IReader2 objReader = f.Create(f.Write("mail.nsf", NsfFixture.TwoMails()));
                Assert.True(objReader.Scan(NsfFixture.Advance(objFilter)));

                Assert.Equal("Quarterly figures", Assert.Single(f.Mails).Subject);
            }
        }

        [Fact]
        public void A_damaged_database_gives_no_folders_and_a_failed_scan()
        {
            using (NsfFixture f = new NsfFixture())
            {
                string strText = NsfFixture.TwoMails();
                IReader2 objReader = f.Create(f.Write("mail.nsf", strText.Substring(0, strText.Length / 2)));
                Assert.False(objReader.Scan(NsfFixture.Advance()));

                Assert.Equal("mail.nsf", Assert.Single(f.Mailboxes).m_strMailboxName);
                Assert.Empty(f.Folders);
                Assert.Empty(f.Mails);
            }
        }

        [Fact]
        public void Person_documents_in_the_People_view_are_raised_as_contacts()
        {
            using (NsfFixture f = new NsfFixture())
            {
                string strPeople = "<view name='($People)'><noteinfo noteid='1fa' unid='F0000000000000000000000000000003'/>"
                    + "<code event='selection'><formula>SELECT Form = \"Person\"</formula></code></view>"
                    + NsfFixture.Document("Person", "902", "", NsfFixture.Text("FullName", "Carol Jones"), NsfFixture.Text("FirstName", "Carol"),
                        NsfFixture.Text("LastName", "Jones"), NsfFixture.Text("MailAddress", "Carol Jones &lt;carol@example.com&gt;"), NsfFixture.Text("CompanyName", "Example Ltd"));
                IReader2 objReader = f.Create(f.Write("mail.nsf", NsfFixture.TwoMails(strPeople)));
                Assert.True(objReader.Scan(NsfFixture.Advance()));

                Assert.Equal(FolderType.CONTACTS_FOLDER, f.Folders.Single(x => x.m_strFolderName == "People").m_FolderType);
                ContactItem objContact = Assert.Single(f.Contacts);
                Assert.Equal("Carol Jones", objContact.FullName);
                Assert.Equal("carol@example.com", objContact.Email1Address);
                Assert.Equal("Example Ltd", objContact.CompanyName);
                Assert.Equal(2, f.Mails.Count);
            }
        }

        [Fact]
        public void The_encryption_option_strips_the_seal_from_a_copy_of_the_database()
        {
            using (NsfFixture f = new NsfFixture())
            {
                string strSealed = NsfFixture.Document("Memo", "90a", NsfFixture.INBOX, NsfFixture.Text("Subject", "Sealed"),
                    NsfFixture.Text("Encrypt", "1"), NsfFixture.Item("$Seal", "<text>c2VhbA==</text>"), NsfFixture.Text("SecretEncryptionKeys", "k1"));
                string strSource = f.Write("sealed.nsf", NsfFixture.TwoMails(strSealed));
                string strCopies = Path.Combine(Path.GetDirectoryName(typeof(NSFFactory).Assembly.Location), "EncryptFolderName");
                Assert.True(f.Create(strSource).Scan(NsfFixture.Advance()));
                int iSealedSize = f.Mails.Single(m => m.Subject == "Sealed").Size;
                f.Mails.Clear();
                FilterOption objFilter = new FilterOption();
                objFilter.bIsEncryption = true;
                IReader2 objReader = f.Create(strSource);
                Assert.True(objReader.Scan(NsfFixture.Advance(objFilter)));

                string strCopy = Assert.Single(Directory.GetFiles(strCopies, "sealed_*.nsf"));
                try
                {
                    string strCopied = File.ReadAllText(strCopy);
                    Assert.Contains("Sealed", strCopied);
                    Assert.DoesNotContain("$Seal", strCopied);
                    Assert.DoesNotContain("SecretEncryptionKeys", strCopied);
                    Assert.Contains("$Seal", File.ReadAllText(strSource));
                    Assert.Equal(3, f.Mails.Count);
                    // The scan reads the copy, so the sealed mail comes without its seal items.
                    Assert.True(f.Mails.Single(m => m.Subject == "Sealed").Size < iSealedSize);
                }
                finally
                {
                    File.Delete(strCopy);
                }
            }
        }
}
}

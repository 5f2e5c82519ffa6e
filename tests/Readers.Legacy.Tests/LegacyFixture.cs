/*
 * Sets up a temporary folder for one test, writes mail files into it and collects everything a
 * reader raises into lists that the test can check. A test creates the fixture and writes source
 * files with Write, often using the canned Figures or Greeting text. It then builds a reader with
 * CreateThroughManager and Params, subscribes with Listen and scans with Quick. After that it
 * inspects the lists or calls AssertFetchesKeepTheAttachmentSubscribers. Dispose deletes the
 * folder, including the reader's output folder inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;

namespace Readers.Legacy.Tests
{
    /// <summary>A scratch folder for mailbox files and a record of what a reader raises.</summary>
    internal class LegacyFixture : IDisposable
    {
        /// <summary>
        /// Handed to the reader factory as the last create argument, next to the CreateParam.
        /// </summary>
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        /// <summary>
        /// The attachment payload. Figures base64-encodes it into the mail, and
        /// AssertFetchesKeepTheAttachmentSubscribers compares the fetched bytes with it, so a
        /// change here moves both sides together.
        /// </summary>
        internal static readonly byte[] ATTACHED = { 0, 1, 2, 3, 4, 255 };

        internal readonly string m_strDir;
        /// <summary>
        /// Lies inside m_strDir, so the single recursive delete in Dispose also removes the
        /// reader's output.
        /// </summary>
        internal readonly string m_strDest;
        /// <summary>
        /// Filled only by the handlers that Listen attaches, one entry per raised event in the
        /// order raised.
        /// </summary>
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<Attachment> Attachments = new List<Attachment>();
        internal readonly List<ContactItem> Contacts = new List<ContactItem>();
        internal readonly List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();

        internal LegacyFixture()
        {
            // A fresh GUID in "N" form for each fixture keeps tests running at the same time from
            // sharing a folder.
            m_strDir = Path.Combine(Path.GetTempPath(), "legacytest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            // Creating the output folder also creates m_strDir above it.
            Directory.CreateDirectory(m_strDest);
        }

        public void Dispose()
        {
            // Only IOException is swallowed, for example when the reader still holds a file open;
            // the temp folder is then left behind. Any other exception propagates out of the using
            // block.
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }

        /// <summary>A mail with a plain body and a binary attachment (CRLF lines).</summary>
        internal static string Figures()
        {
            // The attachment part carries ATTACHED in base64, so a reader that decodes it
            // correctly returns exactly those six bytes.
            return Crlf("From: Alice Smith <alice@example.com>\nTo: Bob <bob@example.com>\nSubject: Quarterly figures\n" +
                   "Date: Tue, 3 Mar 2020 10:00:00 +0000\nMessage-ID: <m1@example.com>\nMIME-Version: 1.0\n" +
                   "Content-Type: multipart/mixed; boundary=\"XX\"\n\n" +
                   "--XX\nContent-Type: text/plain; charset=utf-8\n\nHello Bob, figures attached.\n" +
                   "--XX\nContent-Type: application/octet-stream; name=\"data.bin\"\nContent-Disposition: attachment; filename=\"data.bin\"\n" +
                   "Content-Transfer-Encoding: base64\n\n" + Convert.ToBase64String(ATTACHED) + "\n--XX--\n");
        }

        /// <summary>A mail with a non-ASCII subject and no attachment.</summary>
        internal static string Greeting()
        {
            // The subject is an RFC 2047 encoded word, so a reader must decode it before a test's
            // subject comparison can match.
            return Crlf("From: Bob <bob@example.com>\nTo: Alice Smith <alice@example.com>\nSubject: =?utf-8?B?R3LDvMOfZSBhdXMgS8O2bG4=?=\n" +
                   "Date: Wed, 4 Mar 2020 11:30:00 +0000\nMessage-ID: <m2@example.com>\nMIME-Version: 1.0\nContent-Type: text/plain; charset=utf-8\n\n" +
                   "No attachment here.\n");
        }

        internal static string Crlf(string p_strText)
        {
            // Turning CRLF into LF first makes input with either line ending give the same result.
            // Without it, "a\r\nb\n" would become "a\r\r\nb\r\n" instead of "a\r\nb\r\n".
            return p_strText.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        internal string Write(string p_strName, byte[] p_bytData)
        {
            string strPath = Path.Combine(m_strDir, p_strName);
            // Names with subfolders work because the parent folder is created first; an existing
            // file of that name is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(strPath));
            File.WriteAllBytes(strPath, p_bytData);
            return strPath;
        }

        internal string Write(string p_strName, string p_strText)
        {
            // Text is stored as UTF-8 with no byte order mark, because Encoding.UTF8.GetBytes
            // never emits one.
            return Write(p_strName, Encoding.UTF8.GetBytes(p_strText));
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            // Each handler locks the fixture because a scan on several pool threads can raise
            // events at once, and List is not thread-safe. Each cast throws inside the handler if
            // a reader raises an object of another type.
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => { lock (this) Attachments.Add((Attachment)o); };
            p_objReader.eventContactFound += o => { lock (this) Contacts.Add((ContactItem)o); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) Completions.Add(o); };
            return p_objReader;
        }

        /// <summary>
        /// A single fetch of the one scanned mail, and of its attachment, raises no attachment event, but the
        /// subscribers still hear later ones.
        /// </summary>
        internal void AssertFetchesKeepTheAttachmentSubscribers(IReader2 p_objReader, string p_strSubject)
        {
            // Requires exactly one captured mail, an Attachments list that is still empty, and at
            // least one attachment on that mail.
            Mail objMail = Assert.Single(Mails);
            AttachmentID objId = ((Attachment)objMail.Attachments[0]).Attachment_ID;
            Assert.Equal(p_strSubject, p_objReader.GetMail(objMail.m_objMailID).Subject);
            Assert.Empty(Attachments);
            p_objReader.GetAttachmentsFromAttachmentIds(new[] { objId });
            // The request for one id has raised exactly one attachment event.
            Assert.Single(Attachments);
            Assert.Equal(ATTACHED, p_objReader.GetAttachment(objId).AsArray);
            p_objReader.GetAttachmentsFromAttachmentIds(new[] { objId });
            // The count is 2 and not 3, which shows that the GetAttachment call between the two
            // requests raised no event.
            Assert.Equal(2, Attachments.Count);
        }

        internal CreateParam Params(string p_strSource)
        {
            // No deserialise path is set, so a reader created from these parameters starts without
            // saved state.
            return new CreateParam { m_strSourcePath = p_strSource, m_strDestinationPath = m_strDest };
        }

        /// <summary>
        /// Loads the reader the way the program does: the DLL and factory class named in XML\Reader.xml
        /// under p_strName, created through the manager's CreateInstance with the create parameters and the key.
        /// </summary>
        internal object CreateThroughManager(string p_strName, string p_strSource)
        {
            // Reader.xml must sit in an XML folder beside the test assembly, and the DLL path from
            // its entry is resolved against that same folder.
            string strBin = Path.GetDirectoryName(typeof(LegacyFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            // If no Reader element carries that Name, objEntry is null and the next statement
            // throws NullReferenceException.
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='" + p_strName + "']");
            return new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { Params(p_strSource), KEY });
        }

        /// <summary>The scan the case scan starts: one thread, Mode.FullStop (the reader keeps the exported EML files).</summary>
        internal static ScanParams Quick()
        {
            return new ScanParams { m_objMode = Mode.FullStop, m_iNumOfThreadsInPool = 1 };
        }
    }
}

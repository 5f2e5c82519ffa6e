using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Xml;
using TORTEZA.MailExaminerCommon;
using TORTEZA.MsgEngine;
using TORTEZA.Reader.Reader2;
using TORTEZA.SysMessagingItems;
using Xunit;
using Attachment = TORTEZA.SysMessagingItems.Attachment;
using Folder = TORTEZA.SysMessagingItems.Folder;

namespace Readers.Msg.Tests
{
    /// <summary>Builds small folder trees of .eml and .msg files and records what a reader raises.</summary>
    internal class MsgFixture : IDisposable
    {
        internal const string KEY = "{01B5D572-D8B6-4ae0-95A2-01AA812F54B4}";
        internal const string NON_ASCII = "Grüße aus Köln";

        internal readonly string m_strDir;
        internal readonly string m_strDest;
        internal readonly List<Mailbox> Mailboxes = new List<Mailbox>();
        internal readonly List<Folder> Folders = new List<Folder>();
        internal readonly List<Mail> Mails = new List<Mail>();
        internal readonly List<Attachment> Attachments = new List<Attachment>();
        internal readonly List<ClsFolderCompletion> Completions = new List<ClsFolderCompletion>();
        internal readonly ManualResetEvent Completed = new ManualResetEvent(false);

        internal MsgFixture()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "msgtest_" + Guid.NewGuid().ToString("N"));
            m_strDest = Path.Combine(m_strDir, "out");
            Directory.CreateDirectory(m_strDest);
        }

        internal string Dir(string p_strRelative)
        {
            string strPath = Path.Combine(m_strDir, p_strRelative);
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        /// <summary>Writes an Outlook .msg file with MsgKit.</summary>
        internal static void WriteMsg(string p_strPath, string p_strSubject, string p_strFromName, string p_strFrom, DateTime p_dtSent,
            string p_strText, string p_strHtml, params KeyValuePair<string, byte[]>[] p_arrAttachments)
        {
            using (MsgKit.Email objEmail = new MsgKit.Email(new MsgKit.Sender(p_strFrom, p_strFromName), p_strSubject))
            {
                objEmail.Recipients.AddTo("bob@example.com", "Bob");
                objEmail.BodyText = p_strText;
                if (p_strHtml != null)
                    objEmail.BodyHtml = p_strHtml;
                objEmail.SentOn = p_dtSent;
                foreach (KeyValuePair<string, byte[]> objAttachment in p_arrAttachments)
                {
                    bool bInline = objAttachment.Key.StartsWith("cid:");
                    string strName = bInline ? objAttachment.Key.Substring(4) : objAttachment.Key;
                    objEmail.Attachments.Add(new MemoryStream(objAttachment.Value), strName, -1, bInline, bInline ? strName : string.Empty);
                }
                objEmail.Save(p_strPath);
            }
        }

        internal static string Eml(string p_strFrom, string p_strSubject, string p_strDate, string p_strBody, string p_strAttachName = null, string p_strAttachBase64 = null)
        {
            StringBuilder objText = new StringBuilder();
            objText.Append("From: " + p_strFrom + "\r\nTo: Bob <bob@example.com>\r\nSubject: " + p_strSubject + "\r\nDate: " + p_strDate + "\r\nMIME-Version: 1.0\r\n");
            if (p_strAttachName == null)
                return objText.Append("Content-Type: text/plain; charset=utf-8\r\n\r\n" + p_strBody + "\r\n").ToString();
            return objText.Append("Content-Type: multipart/mixed; boundary=\"XX\"\r\n\r\n--XX\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n" + p_strBody +
                "\r\n--XX\r\nContent-Type: application/octet-stream; name=\"" + p_strAttachName + "\"\r\nContent-Disposition: attachment; filename=\"" + p_strAttachName +
                "\"\r\nContent-Transfer-Encoding: base64\r\n\r\n" + p_strAttachBase64 + "\r\n--XX--\r\n").ToString();
        }

        /// <summary>Loads a reader the way the program does: DLL and factory class from XML\Reader.xml, through the manager.</summary>
        internal IReader2 CreateThroughManager(string p_strReaderName, string p_strSource)
        {
            string strBin = Path.GetDirectoryName(typeof(MsgFixture).Assembly.Location);
            string strXml = Path.Combine(Path.Combine(strBin, "XML"), "Reader.xml");
            XmlDocument objXml = new XmlDocument();
            objXml.Load(strXml);
            XmlElement objEntry = (XmlElement)objXml.SelectSingleNode("//Reader[@Name='" + p_strReaderName + "']");
            CreateParam objParam = new CreateParam();
            objParam.m_strSourcePath = p_strSource;
            objParam.m_strDestinationPath = m_strDest;
            object objReader = new MailExaminerManager.MailExaminerManager(true).CreateInstance(p_strSource,
                Path.Combine(strBin, objEntry.GetAttribute("Dll")), strXml, objEntry.GetAttribute("ClassName"), "md5", "case1", new object[] { objParam, KEY });
            return Listen((IReader2)objReader);
        }

        internal IReader2 Listen(IReader2 p_objReader)
        {
            p_objReader.eGetMailbox += o => { lock (this) Mailboxes.Add((Mailbox)o); };
            p_objReader.eGetFolder += o => { lock (this) Folders.Add((Folder)o); };
            p_objReader.eGetMail += o => { lock (this) Mails.Add((Mail)o); };
            p_objReader.eGetAttachment += o => { lock (this) Attachments.Add((Attachment)o); };
            p_objReader.eFolderItemsCompletion += o => { lock (this) Completions.Add(o); Completed.Set(); };
            return p_objReader;
        }

        internal static ScanParams Quick()
        {
            ScanParams objParams = new ScanParams();
            objParams.m_objMode = Mode.NORMAL;
            objParams.m_iNumOfThreadsInPool = 1;
            return objParams;
        }

        public void Dispose()
        {
            try { Directory.Delete(m_strDir, true); } catch (IOException) { }
        }
    }

    public class MsgEngineTests
    {
        [Fact]
        public void Explore2()
        {
            using (MsgFixture f = new MsgFixture())
            {
                string strRoot = f.Dir("Box");
                MsgFixture.WriteMsg(Path.Combine(strRoot, "one.msg"), "Quarterly figures", "Alice Smith", "alice@example.com", new DateTime(2020, 3, 3, 10, 0, 0, DateTimeKind.Utc),
                    "Hello Bob, figures attached.", null, new KeyValuePair<string, byte[]>("data.bin", new byte[] { 0, 1, 2, 3, 4, 255 }));
                byte[] arr = File.ReadAllBytes(Path.Combine(strRoot, "one.msg"));
                File.WriteAllBytes(Path.Combine(strRoot, "cut.msg"), arr.Take(arr.Length / 2).ToArray());
                File.WriteAllText(Path.Combine(strRoot, "mime.msg"), MsgFixture.Eml("Carol <carol@example.com>", "As MIME", "Tue, 3 Mar 2020 10:00:00 +0000", "Mime body"));
                f.Dir("Box/Empty");
                IReader2 r = f.CreateThroughManager("MSG", strRoot);
                Console.WriteLine("scan " + r.Scan(MsgFixture.Quick()));
                foreach (var fo in f.Folders) Console.WriteLine(" F " + fo.m_strFolderName + " " + fo.m_folderPath);
                foreach (var m in f.Mails) Console.WriteLine($" M {m?.Subject}|{m?.SenderName}|{m?.SenderEmailAddress}|{m?.Body}|{m?.Attachments?.Count}");
                var first = f.Mails.First(m => m.Subject == "Quarterly figures");
                f.Mails.Clear();
                Console.WriteLine("GFI " + r.GetFolderItems(f.Folders[0].m_objFolderID) + " wait " + f.Completed.WaitOne(10000) + " mails " + f.Mails.Count + " cnt " + f.Completions[0].m_uiFolderItemsCnt);
                Console.WriteLine("GetMail " + r.GetMail(first.m_objMailID)?.Subject);
                var a = r.GetAttachment(((Attachment)first.Attachments[0]).Attachment_ID);
                Console.WriteLine("GetAtt " + a?.FileName + " " + (a?.AsArray == null ? "null" : string.Join(",", a.AsArray)));
                string state = Path.Combine(f.m_strDir, "state.bin");
                Console.WriteLine("ser " + r.Serialize(state));
                var res = new MSGFactoryClass().CreateInstance(new CreateParam { m_strDeSerialiseFilePath = state, m_strSourcePath = strRoot, m_strDestinationPath = f.m_strDest }, MsgFixture.KEY);
                Console.WriteLine("res " + (res.GetReaderGuid() == r.GetReaderGuid()) + " " + res.GetMail(first.m_objMailID)?.Subject + " " + res.GetAttachment(((Attachment)first.Attachments[0]).Attachment_ID)?.FileName);
            }
        }
    }
}

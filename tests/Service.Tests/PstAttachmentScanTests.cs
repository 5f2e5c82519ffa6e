using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Readers.Pst.Tests;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Service.Tests
{
    public partial class BatchScanServiceTests
    {
        /// <summary>
        /// The service scans with every attachment filtered (ExcludeAll): the PST reader still lists the attachment,
        /// and the case stores it with its bytes, read back as the window reads it.
        /// </summary>
        [Fact]
        public void PstAttachmentIsStoredWithItsBytes()
        {
            PstTestWriter objWriter = new PstTestWriter(true);
            PstTestMail objMail = new PstTestMail { Subject = "Welcome", SenderName = "Alice", SenderAddress = "alice@example.com", To = "Bob", Body = "Notes attached.", Date = new DateTime(2024, 1, 2, 3, 4, 5, DateTimeKind.Utc) };
            objMail.Attachments.Add(new KeyValuePair<string, byte[]>("notes.txt", Encoding.ASCII.GetBytes("attachment-bytes-123")));
            objWriter.Folders.Add(new KeyValuePair<string, List<PstTestMail>>("Inbox", new List<PstTestMail> { objMail }));
            string strPst = Path.Combine(m_strDir, "box.pst");
            File.WriteAllBytes(strPst, objWriter.Build());
            Assert.True(m_objManager.InitialiseCase(Path.Combine(m_strDir, "case")));
            StartService();

            DataRow objRow = WaitForSource(DropBatch(strPst, "Microsoft Outlook"), strPst);

            Assert.Equal("Completed", objRow["ScanStatus"]);
            string strMd5 = Convert.ToString(objRow["MD5Value"]);
            DataRow objAttachRow = m_objManager.GetFilteredDS(strMd5, m_strCaseId, TableType.Attachment_Info, new Filter[0]).Tables[0].Rows.Cast<DataRow>().Single();
            Assert.Equal("notes.txt", objAttachRow["FileName"]);
            Attachment objRead = (Attachment)m_objManager.GetAttachment(strMd5, m_strCaseId, Convert.ToString(objAttachRow["CompAttachId"]));
            Assert.Equal("attachment-bytes-123", Encoding.ASCII.GetString(objRead.AsArray));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using MailExaminer.Classes;
using Xunit;
using ReaderType = MailExaminerManager.MailExaminerManager.ReaderType;

namespace Service.Tests
{
    public partial class BatchScanServiceTests
    {
        /// <summary>
        /// Add File with a type picked (a GeneralReaders entry): the window writes the batch and lists the file,
        /// the service scans the batch, the window's refresh puts its result on the file's row, and a reopened case lists it.
        /// </summary>
        [Fact]
        public void FileAddedInTheWindowIsScannedAndListed()
        {
            string strMbox = Path.Combine(m_strDir, "box.mbox");
            File.WriteAllText(strMbox, Mail("alice@example.com", "Budget", "Figures attached.") + Mail("carol@example.com", "Lunch", "At noon?"), Encoding.ASCII);
            MessageClass.i_CurrentCaseID = m_strCaseId;
            MessageClass.str_CurrentCaseName = "Batch";
            BusinessLogic objLogic = new BusinessLogic();
            AllFilePresenter objPresenter = new AllFilePresenter(objLogic);

            // As AddFile's SingleFileAdded and OutlookView's Add File hand-off do.
            Dictionary<string, MessageClass.XMLFileValues> dictFiles = new Dictionary<string, MessageClass.XMLFileValues>();
            objPresenter.AddXmlFieldValues(ref dictFiles, strMbox, "MBOX", "Pending", MessageClass.ScanType.Advance.ToString());
            Assert.Equal(ReaderType.GeneralReaders, dictFiles[strMbox].ReaderType);
            Assert.True(objPresenter.CreateXML(MessageClass.str_HotFolderPath, dictFiles));

            // The window's batch, moved into the folder this test's own copy of the service watches.
            string strWritten = Path.Combine(MessageClass.str_HotFolderPath.Replace('\\', '/'), MessageClass.XMLElementNames.XMLFileName + ".xml");
            string strBatch = Path.Combine(m_strHotFolder, Path.GetFileName(strWritten));
            StartService();
            File.Move(strWritten, strBatch);
            Directory.Delete(Path.GetDirectoryName(strWritten));
            // The Home view's list gets the file's row (OutlookView's AddFileToGridView after CreateXML).
            bool blnListed = objPresenter.AddFileToDT(dictFiles[strMbox]);
            DataRow objSource = WaitForSource(strBatch, strMbox);
            Assert.True(blnListed);
            Assert.Equal("Completed", objSource["ScanStatus"]);
            Assert.Equal("2", Convert.ToString(objSource["MailCount"]));

            objPresenter.RefreshUIStatus(string.Empty);
            DataRow objListed = objPresenter.AllFileDT.Rows.Cast<DataRow>().Single();
            Assert.Equal("box.mbox", objListed["FileName"]);
            Assert.Equal("Completed", objListed["Status"]);
            Assert.Equal("2", Convert.ToString(objListed["MailCount"]));

            // The case opened again: the Home view loads its list from the case's source rows.
            AllFilePresenter objReopened = new AllFilePresenter(objLogic);
            objReopened.AddRowsToAllFileDT(objSource, objLogic.GetAllSupportedSourceTypesDictionary());
            Assert.Equal("2", Convert.ToString(objReopened.AllFileDT.Rows.Cast<DataRow>().Single()["MailCount"]));
        }
    }
}

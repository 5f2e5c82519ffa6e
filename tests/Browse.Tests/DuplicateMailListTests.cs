/*
 * Checks that the duplicate mail list raises its click event with the right mail ID and reader ID.
 * It gets a one-row table built from the scanned Inbox's Lunch mail. The expected reader ID is the
 * one the business logic keeps for the scanned file's MD5. The test shares the test class's
 * scanned case and logic.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.UserControls;
using SYSLocalLibrary;
using Xunit;

namespace Browse.Tests
{
    public partial class MailListTests
    {
        /// <summary>
        /// A duplicate mail loaded into the duplicate list is reported as clicked with its mail ID and its file's reader,
        /// which the Mails panel needs to show it.
        /// </summary>
        [Fact]
        public void ADuplicateMailLoadedIntoItsListIsReportedWithItsMailAndReader()
        {
            string strLunch = Convert.ToString(Row(InboxRows(), "Lunch")[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
            // These statics are set before the list is built, the same way the Mails panel helper
            // sets them.
            MessageClass.LocaleManager = Column_Display.LocaleManager = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
            DataTable dtDup = DataStore.GetEmptyDupMailDT();
            DataRow objRow = dtDup.NewRow();
            objRow[Mail_DataStore.MailsDTCols.SUBJECT] = "Lunch";
            objRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID] = strLunch;
            // FILEPATH holds the file's MD5, not a path. The reader assertion below looks the
            // reader up by that same MD5.
            objRow[Mail_DataStore.MailsDTCols.FILEPATH] = m_objCase.m_strMD5;
            objRow[Mail_DataStore.MailsDTCols.OCCURRENCE] = 2;
            dtDup.Rows.Add(objRow);
            string strMailID = null, strReaderID = null;
            using (Form objForm = new Form { Size = new Size(1000, 700) })
            {
                DuplicateMailList objList = new DuplicateMailList(m_objLogic) { Dock = DockStyle.Fill };
                objList.eOnMailClicked += (m, r) => { strMailID = m; strReaderID = r; };
                objForm.Controls.Add(objList);
                objForm.Show();
                objList.AddMailsToDataGridView(dtDup);
            }
            // The form is disposed by here, so the event must have fired while the list was loaded
            // or shown. With no event both IDs stay null, and the first assertion fails.
            Assert.Equal(strLunch, strMailID);
            Assert.Equal(m_objLogic.GetReaderGUID_FileMd5(m_objCase.m_strMD5), strReaderID);
            Assert.False(string.IsNullOrEmpty(strReaderID));
        }
    }
}

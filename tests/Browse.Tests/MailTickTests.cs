using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.UserControls;
using MailXaminerCommonUtility;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Browse.Tests
{
    public partial class MailListTests
    {
        /// <summary>
        /// One mail's box ticked with the mouse on the Mails panel: the box shows the tick (Mono's check box cell draws
        /// one only for a bool value) and that mail alone is in the selection the list's Export hands on.
        /// </summary>
        [Fact]
        public void AMailTickedWithTheMouseShowsItsTickAndIsTheOnlyOneSelectedForExport()
        {
            DataTable dtMails = InboxRows();
            using (Form objForm = new Form { Size = new Size(1000, 700) })
            {
                MailsList objList = ShowMailsList(objForm, dtMails);
                m_objLogic.m_dicExpMails.Clear();

                DataGridView objGrid = objList.dataGridView_MailItems;
                int iRow = dtMails.Rows.IndexOf(Row(dtMails, "Lunch"));
                int iColumn = objGrid.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Index;
                Rectangle objBox = objGrid.GetCellDisplayRectangle(iColumn, iRow, false);
                Click(objGrid, new Point(objBox.X + objBox.Width / 2, objBox.Y + objBox.Height / 2), 1);
                Pump(() => !MessageClass.MailPreviewInProgress);

                Assert.Equal(true, objGrid[iColumn, iRow].Value);
                Assert.Equal(false, objGrid[iColumn, 1 - iRow].Value);
                ArrayList arrSelected = Assert.Single(m_objLogic.m_dicExpMails.Values).MailIdList;
                Assert.Equal(Convert.ToString(Row(dtMails, "Lunch")[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]),
                    ((MailID)Assert.Single(arrSelected.Cast<object>())).GetUniqueID());
            }
        }

        /// <summary>
        /// A mail's box ticked and then unticked with the mouse leaves the mail out of the selection the list's Export
        /// hands on.
        /// </summary>
        [Fact]
        public void AMailTickedAndUntickedWithTheMouseIsNotSelectedForExport()
        {
            DataTable dtMails = InboxRows();
            using (Form objForm = new Form { Size = new Size(1000, 700) })
            {
                MailsList objList = ShowMailsList(objForm, dtMails);
                m_objLogic.m_dicExpMails.Clear();

                DataGridView objGrid = objList.dataGridView_MailItems;
                int iRow = dtMails.Rows.IndexOf(Row(dtMails, "Lunch"));
                int iColumn = objGrid.Columns[Mail_DataStore.MailsDTCols.SELECT_ALL].Index;
                Rectangle objBox = objGrid.GetCellDisplayRectangle(iColumn, iRow, false);
                for (int i = 0; i < 2; i++)
                {
                    Click(objGrid, new Point(objBox.X + objBox.Width / 2, objBox.Y + objBox.Height / 2), 1);
                    Pump(() => !MessageClass.MailPreviewInProgress);
                }

                Assert.Equal(false, objGrid[iColumn, iRow].Value);
                Assert.Empty(m_objLogic.m_dicExpMails);
            }
        }

        /// <summary>
        /// An attachment selected twice (its row's box, then the header's check-all) and deselected once leaves its mail
        /// out of the export-as-mail selection.
        /// </summary>
        [Fact]
        public void AnAttachmentSelectedTwiceAndDeselectedOnceLeavesItsMailOutOfTheExport()
        {
            InboxRows();
            DataTable dtAttachments = m_objLogic.GetAttachmentOfGivenExtension(m_objCase.m_strMD5, null, null, false);
            string strAttachId = Convert.ToString(Assert.Single(dtAttachments.Rows.Cast<DataRow>())[Mail_DataStore.AttachmentsDTCols.COMPLETE_ATTACHMENT_ID]);
            MessageClass.m_strCurrentContext = "exNavigationPanel_Attachments";
            Dictionary<string, ExportValue> dicAsMail = new Dictionary<string, ExportValue>();
            m_objLogic.AddAttachmentIdToSelectedList(strAttachId, "Quarterly figures", dicAsMail);
            m_objLogic.AddAttachmentIdToSelectedList(strAttachId, "Quarterly figures", dicAsMail);
            Assert.Single(Assert.Single(dicAsMail.Values).MailIdList);

            m_objLogic.RemoveAttachmentIdFromSelectedList(strAttachId, dicAsMail);
            Assert.Empty(dicAsMail);
        }
    }
}

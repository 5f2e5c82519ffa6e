using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailExaminer.UserControls;
using SelriVel.UI.MailPreview;
using SysFramework.Widgets.SysMessagingPreviewList.TabControls;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Browse.Tests
{
    public class BrowseTests : IClassFixture<ScannedCase>
    {
        private readonly ScannedCase m_objCase;
        private readonly BusinessLogic m_objLogic;

        public BrowseTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
            MessageClass.i_CurrentCaseID = p_objCase.m_strCaseId;
            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            m_objLogic.InitialiseCaseDB(System.IO.Path.Combine(p_objCase.m_strDir, "case"));
        }

        /// <summary>The folders of the scanned file, as the tree gets them: mailbox first, then its folders on expanding.</summary>
        private List<Folder> Folders(out Mailbox p_objMailbox)
        {
            List<Mailbox> lstMailboxes = new List<Mailbox>();
            List<Folder> lstFolders = new List<Folder>();
            m_objLogic.MailboxFoundAfterDeserialize += p => lstMailboxes.Add(p.MailBoxObj);
            Assert.True(m_objLogic.DeSerailizeReader(m_objCase.m_strMD5));
            p_objMailbox = Assert.Single(lstMailboxes);
            m_objLogic.FolderFound += p => lstFolders.Add(p.FolderObj);
            Assert.True(m_objLogic.GetAllFolders_DB(p_objMailbox.m_objMailboxID.GetUniqueID(), m_objCase.m_strMD5, false));
            return lstFolders;
        }

        private Mail MailOfInbox(string p_strSubject)
        {
            Mailbox objMailbox;
            Folder objFolder = Assert.Single(Folders(out objMailbox));
            DataRow objRow = m_objLogic.GetMailsOfGivenFolder(objFolder.m_objFolderID).Rows.Cast<DataRow>()
                .First(r => Convert.ToString(r[Mail_DataStore.MailsDTCols.SUBJECT]) == p_strSubject);
            return (Mail)m_objLogic.GetMail_DB(Convert.ToString(objRow[Mail_DataStore.MailsDTCols.READER_MD5]), MessageClass.i_CurrentCaseID,
                Convert.ToString(objRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]), false);
        }

        private static T Field<T>(object p_objOwner, string p_strName)
        {
            return (T)p_objOwner.GetType().GetField(p_strName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(p_objOwner);
        }

        [Fact]
        public void FoldersMailsAndAMailOfTheScannedFileComeBackAsTheTreeAndTheListShowThem()
        {
            Mailbox objMailbox;
            Folder objFolder = Assert.Single(Folders(out objMailbox));
            Assert.Equal("Inbox", objMailbox.m_strMailboxName);
            DataTable dtMails = m_objLogic.GetMailsOfGivenFolder(objFolder.m_objFolderID);
            Assert.Equal(new[] { "Lunch", "Quarterly figures" }, dtMails.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[Mail_DataStore.MailsDTCols.SUBJECT])).OrderBy(s => s));

            Mail objMail = MailOfInbox("Quarterly figures");
            Assert.Contains("the figures are attached", objMail.Body);
            Assert.Equal("notes.txt", Assert.Single(objMail.Attachments.Cast<Attachment>()).FileName);
        }

        /// <summary>
        /// The Home view's row of the scanned file, right-clicked > View in the main window as the program starts it: the
        /// Mails view comes up and its tree gets the file.
        /// </summary>
        [Fact]
        public void TheRowMenusViewOpensTheScannedFileInTheMailsView()
        {
            bool bStarted = false;
            using (OutlookView objView = new OutlookView(MailExaminer.Program.GetLicenceType(), null))
            using (Timer objTimer = new Timer { Interval = 100 })
            {
                // The start's dialogs answered as a user would: the demo edition's alert closed, the startup dialog cancelled.
                objTimer.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    {
                        if (objForm is StartupCaseInfo)
                        {
                            objForm.CancelButton.PerformClick();
                            bStarted = true;
                        }
                        else
                            objForm.Close();
                    }
                };
                objTimer.Start();
                objView.Show();
                for (int i = 0; i < 100 && !bStarted; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                objTimer.Stop();
                // The fixture's case opened: the Home view shows its files.
                MessageClass.i_CurrentCaseID = m_objCase.m_strCaseId;
                MessageClass.str_AppDestinationPath = System.IO.Path.Combine(m_objCase.m_strDir, "case");
                Field<BusinessLogic>(objView, "m_objBusinessLogic").InitialiseCaseDB(MessageClass.str_AppDestinationPath);
                typeof(OutlookView).GetMethod("LoadAllFileData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(objView, null);
                AllFileData objHome = Field<AllFileData>(objView, "m_objAllFileData");
                objHome.LoadFileToGridView(null);
                Application.DoEvents();
                DataGridView dgvFiles = Field<DataGridView>(objHome, "dgv_AllFileInfo");
                Assert.Equal(1, dgvFiles.Rows.Count);

                typeof(AllFileData).GetMethod("dgv_AllFileInfo_CellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(objHome, new object[] { dgvFiles, new DataGridViewCellMouseEventArgs(1, 0, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)) });
                ContextMenuStrip objMenu = Field<ContextMenuStrip>(objHome, "m_objContextMenu");
                objMenu.Items.Cast<ToolStripItem>().Single(i => i.Text == MessageClass.constants.ContextMenuClassConstants.viewMenuItem).PerformClick();
                objMenu.Close();

                // The file loads on a pool thread, which hands its nodes to the window's thread.
                TreeView objTree = Field<TreeView>(objView, "trvFolder");
                for (int i = 0; i < 200 && (objTree.Nodes.Find(m_objCase.m_strMD5, true).Length == 0 || MessageClass.IsDeserializationInProgress); i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.False(objHome.Visible);
                Assert.Same(Field<object>(objView, "exNavigationPanel_Mails"), Field<CG.Controls.NavigationBar.ExNavigationBar>(objView, "exNavigationBar").SelectedPanel);
                Assert.Equal("Inbox", Assert.Single(Assert.Single(objTree.Nodes.Find(m_objCase.m_strMD5, true)).Nodes.Cast<TreeNode>()).Text.Split(' ')[0]);
            }
        }

        [Fact]
        public void APreviewedMailShowsItsBodyAndAttachmentWhoseContentComesFromTheCase()
        {
            using (Form objForm = new Form())
            using (MailsList objList = new MailsList(m_objLogic, objForm.Font, null, false))
            {
                objForm.Controls.Add(objList);
                objForm.Show();
                objList.SetObjectToViewOnRunWorkerCOmpleted(MailOfInbox("Quarterly figures"), false);

                SysMailPreviewTabControl objPreview = Field<SysMailPreviewTabControl>(objList, "m_sysMailPreviewTabControl");
                TabControl objTabs = objPreview.Controls.OfType<TabControl>().Single();
                MailControl objMailView = objTabs.TabPages[0].Controls.OfType<MailControl>().Single();
                Assert.Contains("the figures are attached", Field<RichTextBox>(objMailView, "richTextBoxBody").Text);
                ToolStripItem objAttachment = Assert.Single(Field<ToolStrip>(objMailView, "toolStripAttachmentsList").Items.Cast<ToolStripItem>());
                Assert.Equal("notes.txt", objAttachment.Text);
                Assert.Equal("Bring zucchini.", System.Text.Encoding.UTF8.GetString(objPreview.AttachmentData((Attachment)objAttachment.Tag)));
            }
        }
    
        [Fact]
        public void TheConversationViewGroupsTheFolderByConversationAndPreviewsItsFirstMail()
        {
            Mailbox objMailbox;
            DataTable dtMails = m_objLogic.GetMailsOfGivenFolder(Assert.Single(Folders(out objMailbox)).m_objFolderID);
            using (Form objForm = new Form())
            using (MailsList objList = new MailsList(m_objLogic, objForm.Font, null, false))
            {
                objList.GetGroupByColumnsEvent += () => new List<string> { Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT };
                objList.GetSortByColumnEvent += () => new List<string> { Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME };
                objList.GetTagColumnNameEvent += () => Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID;
                objList.GetSelectColumnNameEvent += () => Mail_DataStore.MailsDTCols.SELECT_ALL;
                objList.GetSelectedNodesDT_Event += p => dtMails;
                objForm.Controls.Add(objList);
                objForm.Show();
                objList.SwitchView(MailsList.View.ConversationView);

                ConversationView objView = Field<ConversationView>(objList, "m_objConversationView");
                Assert.Equal(new[] { "Lunch", "Quarterly figures" }, objView.superGrid_ConversationView.PrimaryGrid.Rows.Cast<DevComponents.DotNetBar.SuperGrid.GridGroup>().Select(g => g.Text));
                Assert.Equal(2, objList.GetConversationViewRowsCount());
                SysMailPreviewTabControl objPreview = Field<SysMailPreviewTabControl>(objList, "m_sysMailPreviewTabControl");
                for (int i = 0; i < 100 && !objPreview.IsDisplayed; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                Assert.Equal("Lunch", ((Mail)objPreview.CurrentItem).Subject);
            }
        }
    }
}

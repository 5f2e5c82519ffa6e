/*
 * Checks, against the case scanned by the ScannedCase fixture, that browsing works end to end.
 * BusinessLogic opens the master and case databases, deserialises the scanned reader so that its
 * mailbox and folders arrive through events, lists a folder's mails as a DataTable, and loads a
 * full Mail by its reader MD5 and complete id. Two tests then hand that data to a MailsList on a
 * shown form and read its private preview and conversation controls through reflection, to see
 * what a user would see. The expected data is one mailbox named Inbox with one folder holding the
 * mails "Lunch" and "Quarterly figures".
 */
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
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets its own BusinessLogic and
    /// event handlers, while the ScannedCase fixture is injected through the constructor.
    /// </summary>
    [Collection("Scanned case")]
    public class BrowseTests
    {
        private readonly ScannedCase m_objCase;
        private readonly BusinessLogic m_objLogic;

        public BrowseTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
            // MessageClass.i_CurrentCaseID is static and shared. It is set before the logic is
            // built, and MailOfInbox passes it to GetMail_DB, so mail loads go to the fixture's
            // case.
            MessageClass.i_CurrentCaseID = p_objCase.m_strCaseId;
            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            m_objLogic.InitialiseCaseDB(System.IO.Path.Combine(p_objCase.m_strDir, "case"));
        }

        /// <summary>The folders of the scanned file, as the tree gets them: mailbox first, then its folders on expanding.</summary>
        private List<Folder> Folders(out Mailbox p_objMailbox)
        {
            // Each call subscribes new handlers bound to its own lists. Handlers from an earlier
            // call in the same test still fire, but they fill lists nobody reads, so Assert.Single
            // below sees only what this call found.
            List<Mailbox> lstMailboxes = new List<Mailbox>();
            List<Folder> lstFolders = new List<Folder>();
            m_objLogic.MailboxFoundAfterDeserialize += p => lstMailboxes.Add(p.MailBoxObj);
            Assert.True(m_objLogic.DeSerailizeReader(m_objCase.m_strMD5));
            p_objMailbox = Assert.Single(lstMailboxes);
            // This handler is attached only after deserialising, so only folders reported by
            // GetAllFolders_DB for that one mailbox are collected.
            m_objLogic.FolderFound += p => lstFolders.Add(p.FolderObj);
            Assert.True(m_objLogic.GetAllFolders_DB(p_objMailbox.m_objMailboxID.GetUniqueID(), m_objCase.m_strMD5, false));
            return lstFolders;
        }

        private Mail MailOfInbox(string p_strSubject)
        {
            Mailbox objMailbox;
            Folder objFolder = Assert.Single(Folders(out objMailbox));
            // First throws InvalidOperationException when no row has exactly this subject. The
            // row's reader MD5 and complete mail id are what GetMail_DB needs to load the whole
            // mail.
            DataRow objRow = m_objLogic.GetMailsOfGivenFolder(objFolder.m_objFolderID).Rows.Cast<DataRow>()
                .First(r => Convert.ToString(r[Mail_DataStore.MailsDTCols.SUBJECT]) == p_strSubject);
            return (Mail)m_objLogic.GetMail_DB(Convert.ToString(objRow[Mail_DataStore.MailsDTCols.READER_MD5]), MessageClass.i_CurrentCaseID,
                Convert.ToString(objRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]), false);
        }

        /// <summary>
        /// This looks up an instance field by name, public or not, on the object's runtime type. If
        /// a private field is renamed, GetField returns null and the test fails with a
        /// NullReferenceException rather than a compile error.
        /// </summary>
        internal static T Field<T>(object p_objOwner, string p_strName)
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
            // The subjects are sorted before comparing, so the order of the table rows does not
            // matter.
            Assert.Equal(new[] { "Lunch", "Quarterly figures" }, dtMails.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[Mail_DataStore.MailsDTCols.SUBJECT])).OrderBy(s => s));

            Mail objMail = MailOfInbox("Quarterly figures");
            Assert.Contains("the figures are attached", objMail.Body);
            // Assert.Single also fails if the mail has no attachment or more than one.
            Assert.Equal("notes.txt", Assert.Single(objMail.Attachments.Cast<Attachment>()).FileName);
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

                // The preview control is reached through a private field. Its single TabControl is
                // expected to hold the MailControl on its first page.
                SysMailPreviewTabControl objPreview = Field<SysMailPreviewTabControl>(objList, "m_sysMailPreviewTabControl");
                TabControl objTabs = objPreview.Controls.OfType<TabControl>().Single();
                MailControl objMailView = objTabs.TabPages[0].Controls.OfType<MailControl>().Single();
                Assert.Contains("the figures are attached", Field<RichTextBox>(objMailView, "richTextBoxBody").Text);
                ToolStripItem objAttachment = Assert.Single(Field<ToolStrip>(objMailView, "toolStripAttachmentsList").Items.Cast<ToolStripItem>());
                Assert.Equal("notes.txt", objAttachment.Text);
                // The toolstrip item's Tag carries the Attachment. Its bytes come back from the
                // preview and are decoded as UTF-8 before comparing with the expected text.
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
                // These handlers act as the host form. They group by conversation subject, sort by
                // conversation time, tag rows with the complete mail id, use the select-all
                // column, and return the folder's table as the selected rows.
                objList.GetGroupByColumnsEvent += () => new List<string> { Mail_DataStore.MailsDTCols.CONVERSATION_SUBJECT };
                objList.GetSortByColumnEvent += () => new List<string> { Mail_DataStore.MailsDTCols.CONVERSATION_DATETIME };
                objList.GetTagColumnNameEvent += () => Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID;
                objList.GetSelectColumnNameEvent += () => Mail_DataStore.MailsDTCols.SELECT_ALL;
                objList.GetSelectedNodesDT_Event += p => dtMails;
                objForm.Controls.Add(objList);
                objForm.Show();
                objList.SwitchView(MailsList.View.ConversationView);

                ConversationView objView = Field<ConversationView>(objList, "m_objConversationView");
                // The Cast throws if any top-level grid row is not a GridGroup. Two groups are
                // expected, one per subject, in this order.
                Assert.Equal(new[] { "Lunch", "Quarterly figures" }, objView.superGrid_ConversationView.PrimaryGrid.Rows.Cast<DevComponents.DotNetBar.SuperGrid.GridGroup>().Select(g => g.Text));
                Assert.Equal(2, objList.GetConversationViewRowsCount());
                SysMailPreviewTabControl objPreview = Field<SysMailPreviewTabControl>(objList, "m_sysMailPreviewTabControl");
                // This polls up to 100 times at 50 ms, about five seconds, pumping window messages
                // so that the preview can finish loading. If it never shows, the loop just ends
                // and the assertion below fails.
                for (int i = 0; i < 100 && !objPreview.IsDisplayed; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(50);
                }
                // After switching to the conversation view, the first mail previewed is expected
                // to be "Lunch".
                Assert.Equal("Lunch", ((Mail)objPreview.CurrentItem).Subject);
            }
        }
    }
}

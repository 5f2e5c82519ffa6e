/*
 * Tests the Mails panel's mail list against the one scanned case. It checks which rows carry the
 * attachment and privilege icon bytes, and that real mouse clicks open the right-click menu whose
 * Export raises the list's export event. The constructor points the shared message state at the
 * fixture's case and opens its databases. InboxRows deserializes the file's reader and reads its
 * only folder's mails, and ShowMailsList binds them to a list on a shown form. Click writes button
 * events into unmanaged memory and sends them through the X server. Pump then runs the message
 * loop until a condition holds or its rounds run out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using MailExaminer.Classes;
using MailExaminer.UserControls;
using SYSLocalLibrary;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace Browse.Tests
{
    /// <summary>The mail list of a scanned folder: its rows' icons and its right-click menu.</summary>
    [Collection("Scanned case")]
    public partial class MailListTests
    {
        /// <summary>
        /// Shared by the whole collection; tests here only read its folder, case ID and file MD5.
        /// </summary>
        private readonly ScannedCase m_objCase;
        private readonly BusinessLogic m_objLogic;

        public MailListTests(ScannedCase p_objCase)
        {
            m_objCase = p_objCase;
            // Set first because MessageClass is static. xUnit builds this class once per test, so
            // each test reopens the master and case databases on a new logic object.
            MessageClass.i_CurrentCaseID = p_objCase.m_strCaseId;
            m_objLogic = new BusinessLogic();
            m_objLogic.InitialiseMasterDB();
            m_objLogic.InitialiseCaseDB(System.IO.Path.Combine(p_objCase.m_strDir, "case"));
        }

        /// <summary>The Mails panel's list shown on the form with the given rows, with the window's string table as the program's start shares it.</summary>
        private MailsList ShowMailsList(Form p_objForm, DataTable p_dtMails)
        {
            MessageClass.LocaleManager = Column_Display.LocaleManager = new ClassResourceManager("MailExaminer.MailExaminer", typeof(BusinessLogic).Assembly);
            MessageClass.m_strCurrentContext = "exNavigationPanel_Mails";
            // The constructor is handed MessageClass.LocaleManager, so the statics above must be
            // set before this line.
            MailsList objList = new MailsList(m_objLogic, p_objForm.Font, MessageClass.LocaleManager, false) { Dock = DockStyle.Fill };
            p_objForm.Controls.Add(objList);
            p_objForm.Show();
            // The order is kept: show the form, add the columns, bind the table, then call the
            // binding-complete step directly instead of waiting for an event.
            objList.AddColumnsToMailListDataGridView(false, true, false);
            objList.BindDataTableToDataGridView(p_dtMails);
            objList.OnDataBindingComplete();
            return objList;
        }

        /// <summary>The rows of the scanned Inbox as the list gets them when its folder is clicked.</summary>
        private DataTable InboxRows()
        {
            List<Mailbox> lstMailboxes = new List<Mailbox>();
            List<Folder> lstFolders = new List<Folder>();
            // Each call subscribes new handlers to the same logic object, so an earlier call's
            // lists keep growing. Only this call's lists are checked.
            m_objLogic.MailboxFoundAfterDeserialize += p => lstMailboxes.Add(p.MailBoxObj);
            Assert.True(m_objLogic.DeSerailizeReader(m_objCase.m_strMD5));
            m_objLogic.FolderFound += p => lstFolders.Add(p.FolderObj);
            // Assert.Single on both lists requires the file to hold exactly one mailbox and
            // exactly one folder.
            Assert.True(m_objLogic.GetAllFolders_DB(Assert.Single(lstMailboxes).m_objMailboxID.GetUniqueID(), m_objCase.m_strMD5, false));
            return m_objLogic.GetMailsOfGivenFolder(Assert.Single(lstFolders).m_objFolderID);
        }

        private static DataRow Row(DataTable p_dtMails, string p_strSubject)
        {
            // Single throws when no row or more than one row has the subject, so every lookup also
            // proves the subject is unique.
            return p_dtMails.Rows.Cast<DataRow>().Single(r => Convert.ToString(r[Mail_DataStore.MailsDTCols.SUBJECT]) == p_strSubject);
        }

        [Fact]
        public void AMailWithAnAttachmentAndAPrivilegedMailShowTheirIconsInTheList()
        {
            DataTable dtMails = InboxRows();
            Assert.Equal(MessageClass.AttachmentImageBytes, Row(dtMails, "Quarterly figures")[Mail_DataStore.MailsDTCols.ATTACHMENT]);
            Assert.Equal(DBNull.Value, Row(dtMails, "Lunch")[Mail_DataStore.MailsDTCols.ATTACHMENT]);

            string strLunch = Convert.ToString(Row(dtMails, "Lunch")[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
            Assert.True(m_objLogic.MarkGivenMailAsPrivilege(new List<string> { strLunch }, m_objCase.m_strMD5, true));
            // Read again so the PRIVILEGE column comes from the mark just stored through the
            // logic, not from the earlier table.
            dtMails = InboxRows();
            Assert.Equal(MessageClass.PrilivegeImageBytes, Row(dtMails, "Lunch")[Mail_DataStore.MailsDTCols.PRIVILEGE]);
            Assert.Equal(DBNull.Value, Row(dtMails, "Quarterly figures")[Mail_DataStore.MailsDTCols.PRIVILEGE]);
        }

        /// <summary>
        /// These come from the X11 client library, so the tests need an X display; XOpenDisplay
        /// with a null name opens the default one.
        /// </summary>
        [DllImport("libX11.so.6")]
        private static extern IntPtr XOpenDisplay(IntPtr p_Name);
        [DllImport("libX11.so.6")]
        private static extern int XSendEvent(IntPtr p_Display, IntPtr p_Window, bool p_Propagate, IntPtr p_Mask, IntPtr p_Event);
        [DllImport("libX11.so.6")]
        private static extern int XFlush(IntPtr p_Display);
        [DllImport("libX11.so.6")]
        private static extern int XCloseDisplay(IntPtr p_Display);

        private static void Pump(Func<bool> p_objDone)
        {
            // Runs at most 200 rounds of 25 ms, about 5 seconds, and returns without failing at
            // that limit, so callers must assert the outcome themselves.
            for (int i = 0; i < 200 && !p_objDone(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(25);
            }
        }

        /// <summary>A click of the mouse button (1 left, 3 right) on the control at the point, sent by the X server as a user's is.</summary>
        private static void Click(Control p_objControl, Point p_objAt, int p_iButton)
        {
            IntPtr objDisplay = XOpenDisplay(IntPtr.Zero);
            // One 192-byte buffer is reused for both events and zeroed before each in 24
            // eight-byte writes.
            IntPtr objEvent = Marshal.AllocHGlobal(192);
            try
            {
                // XButtonEvent: type, window, x, y, button, same_screen; ButtonPress (4) then ButtonRelease (5).
                foreach (int iType in new[] { 4, 5 })
                {
                    for (int i = 0; i < 192; i += 8)
                        Marshal.WriteInt64(objEvent, i, 0);
                    Marshal.WriteInt32(objEvent, 0, iType);
                    // The control's native handle serves as both the event's window and the
                    // destination of XSendEvent.
                    Marshal.WriteIntPtr(objEvent, 32, p_objControl.Handle);
                    Marshal.WriteInt32(objEvent, 64, p_objAt.X);
                    Marshal.WriteInt32(objEvent, 68, p_objAt.Y);
                    Marshal.WriteInt32(objEvent, 84, p_iButton);
                    Marshal.WriteInt32(objEvent, 88, 1);
                    // Propagate is false, so the event is delivered to this window only. The event
                    // mask is picked by event type.
                    XSendEvent(objDisplay, p_objControl.Handle, false, (IntPtr)(iType == 4 ? 4 : 8), objEvent);
                }
                XFlush(objDisplay);
                // Ten rounds of 25 ms let the toolkit take in both events before the method
                // returns.
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(25);
                }
            }
            finally
            {
                // The buffer is freed and the display closed even if a write or a send throws.
                Marshal.FreeHGlobal(objEvent);
                XCloseDisplay(objDisplay);
            }
        }

        [Fact]
        public void ARightClickOnTheShownMailOpensItsMenuWhoseExportIsHandedToTheWindow()
        {
            DataTable dtMails = InboxRows();
            using (Form objForm = new Form { Size = new Size(1000, 700) })
            {
                MailsList objList = ShowMailsList(objForm, dtMails);
                int iExports = 0;
                objList.e_ExportCheckedItems += () => iExports++;

                DataGridView objGrid = objList.dataGridView_MailItems;
                // The centre of row 0's subject cell, in the grid's client coordinates, which the
                // event's x and y use relative to the grid window.
                Rectangle objCell = objGrid.GetCellDisplayRectangle(objGrid.Columns[Mail_DataStore.MailsDTCols.SUBJECT].Index, 0, false);
                Point objAt = new Point(objCell.X + objCell.Width / 2, objCell.Y + objCell.Height / 2);

                // The user shows the mail, then right-clicks it.
                Click(objGrid, objAt, 1);
                // The left click shows the mail. The wait for the preview flag to clear keeps the
                // right click from arriving while the preview is still loading.
                Pump(() => !MessageClass.MailPreviewInProgress);
                Click(objGrid, objAt, 3);

                // Read by reflection because MailsList keeps the menu in a non-public field.
                ContextMenuClass objMenu = (ContextMenuClass)typeof(MailsList).GetField("contextMenu", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objList);
                Assert.NotNull(objMenu);
                // Pump returns quietly at its limit, so the following assertion is what proves the
                // menu appeared.
                Pump(() => objMenu.m_objContextMenu.Visible);
                Assert.True(objMenu.m_objContextMenu.Visible);
                // PerformClick runs the Export item's handler directly. A count of exactly one
                // shows the list raised e_ExportCheckedItems once.
                objMenu.m_exportMenuItem.PerformClick();
                Assert.Equal(1, iExports);
            }
        }
    }
}

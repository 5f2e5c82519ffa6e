/*
 * Builds and shows the right-click menu for the MailsList mail grid, and carries out the actions
 * it offers: export, add to evidence, mark or unmark privilege, add comments and deletion of
 * bookmarked mails. ShowContextMenu chooses the menu options from the current context and from the
 * selected mail's review status and importance. It creates a ContextMenuClass, wires its items to
 * the handlers here through RegisterContextMenuEvents and shows it at the cursor. Several actions
 * work on either the plain grid or the conversation view, chosen by IsConversationViewAdded, and
 * read or change the grid's cached DataTable m_dtCacheSource. Deletion runs on a thread-pool
 * worker that marshals grid work to the UI thread, reports into m_objDeleteProgress, and writes
 * audit entries and bookmark changes in bulk at the end. The static
 * MessageClass.IsAddToEvidenceisGoingOn flag is shared: the delete handler sets it, and while it
 * is set ShowContextMenu builds no new menu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using MailExaminer.Classes;
using MailExaminer.Forms;

using TORTEZA.SysMessagingItems;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using SysFramework.Tools;



namespace MailExaminer.UserControls
{
    #region Delegates...

    public partial class MailsList : UserControl
    {
        #region ShowContextMenu...

        /// <summary>
        /// Picks which menu items to offer and shows the menu at the mouse position. When called
        /// off the UI thread, it runs itself again through Invoke with the same arguments. In the
        /// WorkSpace context it reads IMPORTANCE and REVIEW_STATUS either from f_objSelectedRow or,
        /// in conversation view, from m_objConversationView keyed by TagValue. Elsewhere it offers
        /// export, add to evidence and, outside conversation view, privilege marking. Terminate is
        /// set true only when the WorkSpace context finds an add-to-evidence run in progress.
        /// Errors are logged, not rethrown.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void ShowContextMenu(bool ConversationViewActive, object TagValue, ref DataGridViewRow f_objSelectedRow, out bool Terminate)
        {
            // strHeader names the method in the error log entry.
            string strHeader = "ShowContextMenu";
            ContextMenuOptions objContextMenuOptions = null;
            Terminate = false;
            try
            {
                // Menus are WinForms controls, so they are created and shown on the UI thread that
                // owns this control.
                if (InvokeRequired)
                {
                    Invoke(new ShowContextMenuDelegate(ShowContextMenu), new Object[] { ConversationViewActive, TagValue, f_objSelectedRow, Terminate });

                }
                else
                {
                    // The review workspace's context (ContextType.WorkSpace), whose list has IMPORTANCE; no panel here has it.
                    if (MessageClass.m_strCurrentContext == "WorkSpace")
                    {
                        // Checked before any cell is read, so no menu is built while an
                        // add-to-evidence or delete run holds the flag.
                        if (MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            //If already going on the add to evidence process then terminate
                            Terminate = true;
                            return;
                        }
                        bool isImportantMail;
                        string m_MailReviewStatus;

                        // Plain grid rows carry the values in their cells. In conversation view
                        // the mail is addressed by TagValue through the conversation view instead.
                        if (ConversationViewActive == false)
                        {
                            // A null cell gives false. A DBNull or unparsable value throws, which
                            // ends in the catch below without showing a menu.
                            isImportantMail = Convert.ToBoolean(f_objSelectedRow.Cells[Mail_DataStore.MailsDTCols.IMPORTANCE].Value);
                            m_MailReviewStatus = Convert.ToString(f_objSelectedRow.Cells[Mail_DataStore.MailsDTCols.REVIEW_STATUS].Value);
                        }
                        else
                        {
                            isImportantMail = Convert.ToBoolean(m_objConversationView.GetCellValue(TagValue, Mail_DataStore.MailsDTCols.IMPORTANCE));
                            m_MailReviewStatus = Convert.ToString(m_objConversationView.GetCellValue(TagValue, Mail_DataStore.MailsDTCols.REVIEW_STATUS));
                        }

                       
                        // A closed review offers only send-for-review and the single-item choice;
                        // delete and comments are left off.
                        if (m_MailReviewStatus == MessageClass.ReviewStatus.ReviewClose)
                        {
                            objContextMenuOptions = new ContextMenuOptions();
                            objContextMenuOptions.SendForReview = true;
                            objContextMenuOptions.ShowSingleItem = true;

                            // Both branches leave ExportMenuItem equal to isImportantMail, so
                            // export appears for a closed review only when the mail is marked
                            // important.
                            if (!isImportantMail)
                            {
                                objContextMenuOptions.ExportMenuItem = isImportantMail;
                            }
                            else
                            {
                                objContextMenuOptions.ExportMenuItem = true;
                            }

                            // Replaces the field's previous menu. Each right-click builds a fresh
                            // ContextMenuClass with a fresh set of handler subscriptions.
                            contextMenu = null;
                            contextMenu = new ContextMenuClass(objContextMenuOptions);
                            this.RegisterContextMenuEvents(ref contextMenu);

                            //set the image
                            if (GetImageEvent != null)
                            {
                                // Images are set only when a host has subscribed to GetImageEvent,
                                // since contextMenu_GetImageEvent fetches every image through that
                                // event.
                                contextMenu.SetContextMenuImage(objContextMenuOptions);
                            }
                        }
                        else
                        {
                            // Any review status other than closed gets the full set: delete,
                            // export, send for review, comments, and both the single-item and
                            // selected-items choices.
                            objContextMenuOptions = new ContextMenuOptions();
                            objContextMenuOptions.DeleteMenuItem = true;
                            objContextMenuOptions.ExportMenuItem = true;
                            objContextMenuOptions.SendForReview = true;
                            objContextMenuOptions.AddComments = true;
                            objContextMenuOptions.ShowSingleItem = true;
                            objContextMenuOptions.ShowSelectedItem = true;

                            contextMenu = new ContextMenuClass(objContextMenuOptions);
                            this.RegisterContextMenuEvents(ref contextMenu);

                            //set the image
                            if (GetImageEvent != null)
                            {
                                contextMenu.SetContextMenuImage(objContextMenuOptions);
                            }
                        }
                    }
                    else if (!MessageClass.IsAddToEvidenceisGoingOn)
                    {
                        // This branch applies outside the workspace context, and only when no
                        // add-to-evidence run is active. If one is active, no menu is built here.
                        objContextMenuOptions = new ContextMenuOptions();

                        objContextMenuOptions.ExportMenuItem = true;
                        objContextMenuOptions.AddToEvidenceMenuItem = true;

                        // In the plain grid, both privilege items follow the
                        // Features.IsPrivilagesView switch.
                        if (!IsConversationViewAdded())
                        {
                            objContextMenuOptions.MarkAsPrivilegeItem = Features.IsPrivilagesView;
                            objContextMenuOptions.UnMarkAsPrivilegeItem = Features.IsPrivilagesView;
                        }
                        else
                        {
                            //A thread ID or MessageId cannot be set as privileged
                            objContextMenuOptions.MarkAsPrivilegeItem = false;
                        }

                        objContextMenuOptions.ShowSingleItem = true;
                                               
                        contextMenu = new ContextMenuClass(objContextMenuOptions);
                        this.RegisterContextMenuEvents(ref contextMenu);

                        //set the image
                        if (GetImageEvent != null)
                        {
                            contextMenu.SetContextMenuImage(objContextMenuOptions);
                        }                       

                    }
                    // Uses the contextMenu field that the branches above fill.
                    // m_exportMenuItem_Click sets this field to null after closing the menu.
                    if (contextMenu != null)
                    {
                        // Opens at the current cursor position, in screen coordinates, and then
                        // gives the menu focus.
                        contextMenu.m_objContextMenu.Show(System.Windows.Forms.Control.MousePosition);
                        contextMenu.m_objContextMenu.Focus();
                    }


                }

            }
            catch (Exception objException)
            {
                // Logs the error with the declaring class name and strHeader. Because nothing is
                // rethrown, the caller sees Terminate as it stood before the failure.
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);

            }
            finally
            {
                // Clears only the local reference; the built menu stays reachable through
                // contextMenu and its subscribed handlers.
                objContextMenuOptions = null;

            }

        }

        /// <summary>
        /// Subscribes this control's handlers to the items of a newly built menu. The delete,
        /// export, send-for-review, comments and add-to-evidence items are used without a null
        /// check, while the two privilege items are checked first. Mark and unmark are wired to the
        /// handlers that raise MarkAsPrivilageEvent and RemoveMarkAsPrivilageEvent, leaving the
        /// work to the subscriber. Each call from ShowContextMenu passes a newly created menu, so
        /// subscriptions do not pile up on one object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RegisterContextMenuEvents(ref ContextMenuClass contextMenu)
        {
            // Every image the menu asks for goes through contextMenu_GetImageEvent, which forwards
            // the request to this control's own GetImageEvent.
            contextMenu.GetImageEvent += new ContextMenuClass.GetImageDelegate(contextMenu_GetImageEvent);
            // Delete is a drop-down with a current-item choice and a selected-items choice.
            // f_deleteMenuItem_DropDownItemClicked tells the two apart by the clicked item's text.
            contextMenu.m_deleteMenuItem.DropDownItemClicked += new ToolStripItemClickedEventHandler(f_deleteMenuItem_DropDownItemClicked);

            contextMenu.m_exportMenuItem.Click += new EventHandler(m_exportMenuItem_Click);

            // Send for review is also a drop-down, handled by
            // f_forwardMenuItem_DropDownItemClicked.
            contextMenu.m_sendForReview.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(f_forwardMenuItem_DropDownItemClicked);
            contextMenu.m_addComments.Click += new EventHandler(f_addComments_Click);

            contextMenu.m_addToEvidenceMenuItem.Click += new EventHandler(m_addToEvidenceMenuItem_Click);
            if(contextMenu.m_markAsPrivilegeItem != null)
                contextMenu.m_markAsPrivilegeItem.Click += new EventHandler(m_markAsPrivilegeSelectedItem_Click);
            if(contextMenu.m_unMarkAsPrivilegeItem != null)
                contextMenu.m_unMarkAsPrivilegeItem.Click += new EventHandler(m_UnMarkAsPrivilegeSelectedItem_Click);
        }

        /// <summary>
        /// Forwards the click to AddCurrentItemToEvidenceListEvent; with no subscriber, nothing
        /// happens. Exceptions thrown by the subscriber are logged here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_addToEvidenceMenuItem_Click(object sender, EventArgs e)
        {
            string strHeader = "m_addToEvidenceMenuItem_Click";

            try
            {
                if (AddCurrentItemToEvidenceListEvent != null)
                {
                    AddCurrentItemToEvidenceListEvent();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, ex);
            }
            finally
            {
                strHeader = null;
            }
        }

        /// <summary>
        /// Closes the menu and drops the field before exporting, then runs e_ExportCheckedItems on
        /// the UI thread that raised the click.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_exportMenuItem_Click(object sender, EventArgs e)
        {
            string strHeader = "m_exportMenuItem_Click";
            try
            {
                //To avoid the problem of mixing menu..
                contextMenu.m_objContextMenu.Close();
                // With the field null, a later ShowContextMenu call that builds no menu shows
                // nothing rather than this closed menu.
                contextMenu = null;

                e_ExportCheckedItems();
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);

            }
            finally
            {
                strHeader = null;
            }

        }

        /// <summary>
        /// Marks the one selected mail as privileged in storage, sets its PRIVILEGE cell, refreshes
        /// the grid and writes an audit entry. The mail ID, subject and folder path come from the
        /// first selected grid row or, in conversation view, from the view's currently selected
        /// item, whose value is used as the complete mail ID. The reader ID parsed out of that mail
        /// ID is used to look up the source file path, which is passed to storage and written to
        /// the audit. Nothing runs when the grid is empty, and any failure is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_markAsPrivilegeItem_Click(object sender, EventArgs e)
        {
            string strHeader = "m_markAsPrivilegeItem_DropDownItemClicked";
            string strItemID = string.Empty;
            string strFilePath = string.Empty;
            string strContainerID = string.Empty;
            string auditEntry = string.Empty;
            string subjectOfEmail = string.Empty;
            string folderPath = string.Empty;
            List<string> lstItemIds = null;

            try
            {
                // Skips all work on an empty grid.
                if (dataGridView_MailItems.Rows.Count > 0)
                {
                    if (!IsConversationViewAdded())
                    {
                        // SelectedRows[0] is the first entry of the selection collection; only
                        // that one mail is handled.
                        strItemID = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                        subjectOfEmail = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.SUBJECT].Value);
                        folderPath = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.FOLDERPATH].Value);
                    }
                    else
                    {
                        object objItemID = m_objConversationView.GetCurrentlySelectedItem();
                        folderPath = Convert.ToString(m_objConversationView.GetCellValue(objItemID, Mail_DataStore.MailsDTCols.FOLDERPATH));
                        subjectOfEmail = Convert.ToString(m_objConversationView.GetCellValue(objItemID, Mail_DataStore.MailsDTCols.SUBJECT));
                        strItemID = Convert.ToString(objItemID);
                    }

                    // MailID.GetMailIDObject parses the complete mail ID into folder, mailbox and
                    // reader parts. The reader ID is then passed to
                    // GetSourceFilePathFromReaderGUID.
                    strContainerID = MailID.GetMailIDObject(strItemID).m_objFolderID.m_objMailboxId.m_strReaderID;
                    strFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(strContainerID);

                    // Storage takes a list, so the single ID is wrapped in a one-element list.
                    if (!string.IsNullOrEmpty(strItemID))
                    {
                        lstItemIds = new List<string>();
                        lstItemIds.Add(strItemID);
                        // Storage is changed first, then the UI cell, then the grid refresh. The
                        // audit line is written only if none of these threw.
                        m_objBusinessLogic.MarkGivenMailAsPrivilege(lstItemIds, strFilePath, true);
                        MarkAsPrivilege_UI(strItemID, true);
                        RefreshGridView();
                        // Example: file path C:\a.pst, folder Inbox and subject Hi give "Mark as
                        // Privilege :C:\a.pst Folder path :Inbox Subject :Hi".
                        auditEntry = "Mark as Privilege :" + strFilePath + " Folder path :" + folderPath + " Subject :" + subjectOfEmail;
                        // The entry is filed under the current case ID with the Privilege event
                        // label.
                        m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, auditEntry, EventLabel.Privilege);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);

            }
            finally
            {
                strHeader = null;
                strItemID = null;
                strFilePath = null;
                strContainerID = null;
                lstItemIds = null;
                auditEntry = null;
                subjectOfEmail = null;
                folderPath = null;
            }
        }

        /// <summary>
        /// Raises MarkAsPrivilageEvent so the subscriber does the marking; with no subscriber, the
        /// click does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_markAsPrivilegeSelectedItem_Click(object sender, EventArgs e)
        {
            if (MarkAsPrivilageEvent != null)
            {
                MarkAsPrivilageEvent();
            }
        }


        /// <summary>
        /// Mirror of m_markAsPrivilegeItem_Click with the flag false. Storage is told false, the
        /// PRIVILEGE cell is cleared, and the audit text starts with "Unmark as Privilege :". The
        /// same selection rules and empty-grid skip apply.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_unMarkAsPrivilegeItem_Click(object sender, EventArgs e)
        {
            string strHeader = "m_unMarkAsPrivilegeItem_Click";
            string strItemID = string.Empty;
            string strFilePath = string.Empty;
            string strContainerID = string.Empty;
            string auditEntry = string.Empty;
            string subjectOfEmail = string.Empty;
            string folderPath = string.Empty;
            List<string> lstItemIds = null;
            try
            {
                if (dataGridView_MailItems.Rows.Count > 0)
                {
                    if (!IsConversationViewAdded())
                    {
                        strItemID = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                        subjectOfEmail = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.SUBJECT].Value);
                        folderPath = Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.FOLDERPATH].Value);
                    }
                    else
                    {
                        object objItemID = m_objConversationView.GetCurrentlySelectedItem();
                        folderPath = Convert.ToString(m_objConversationView.GetCellValue(objItemID, Mail_DataStore.MailsDTCols.FOLDERPATH));
                        subjectOfEmail = Convert.ToString(m_objConversationView.GetCellValue(objItemID, Mail_DataStore.MailsDTCols.SUBJECT));
                        strItemID = Convert.ToString(objItemID);
                    }

                    strContainerID = MailID.GetMailIDObject(strItemID).m_objFolderID.m_objMailboxId.m_strReaderID;
                    strFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(strContainerID);

                    if (!string.IsNullOrEmpty(strItemID))
                    {
                        lstItemIds = new List<string>();
                        lstItemIds.Add(strItemID);
                        // Calls the same storage method as marking, with false as the last
                        // argument.
                        m_objBusinessLogic.MarkGivenMailAsPrivilege(lstItemIds, strFilePath, false);
                        MarkAsPrivilege_UI(strItemID, false);
                        RefreshGridView();
                        auditEntry = "Unmark as Privilege :" + strFilePath + " Folder path :" + folderPath + " Subject :" + subjectOfEmail;
                        m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, auditEntry, EventLabel.Privilege);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);

            }
            finally
            {
                strHeader = null;
                strItemID = null;
                strFilePath = null;
                strContainerID = null;
                lstItemIds = null;
                auditEntry = null;
                subjectOfEmail = null;
                folderPath = null;

            }
        }

        /// <summary>
        /// Raises RemoveMarkAsPrivilageEvent so the subscriber does the unmarking; with no
        /// subscriber, the click does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void m_UnMarkAsPrivilegeSelectedItem_Click(object sender, EventArgs e)
        {
            if (RemoveMarkAsPrivilageEvent != null)
            {
                RemoveMarkAsPrivilageEvent();
            }
        }

        /// <summary>
        /// Handler for the menu's own image request. It asks this control's GetImageEvent
        /// subscriber for the image matching objImageRequired and returns it. It returns null when
        /// no one has subscribed or when the subscriber throws, in which case the error is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Image contextMenu_GetImageEvent(ContextMenuClass.RequiredImage objImageRequired)
        {
            //Get the image from the main form...
            Image imageToApply = null;
            try
            {

                if (GetImageEvent != null)
                {
                    imageToApply = GetImageEvent(objImageRequired);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "contextMenu_GetImageEvent", ex);
            }

            return imageToApply;
        }

        /// <summary>
        /// Runs a delete chosen from the delete drop-down. It first sets the shared add-to-evidence
        /// flag and disables the evidence tree and tool-strip buttons, so no evidence-list action
        /// can start alongside the delete. It then calls the single-item delete or the
        /// selected-items delete by comparing the clicked item's text with the menu constants. The
        /// finally block re-enables the tree and buttons and raises EnableAddToEvidenceListEvent on
        /// every path, including a cancelled confirmation or an exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void f_deleteMenuItem_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            try
            {
                //To initialize this variable just before doing the delete operation, since there can be add to evidence process already in progress;
                //and for this special case we need to wait (disbale any operation pertaining to evidence list).                
                MessageClass.IsAddToEvidenceisGoingOn = true;

                // eDisableEvidenceTreeView is called with null and false to disable the tree, and
                // with null and true in the finally block to enable it again.
                if (eDisableEvidenceTreeView != null)
                {
                    eDisableEvidenceTreeView(null, false);
                }

                if (eDisableToolStripButtons != null)
                {
                    eDisableToolStripButtons(false);
                }

                // Texts are compared exactly. A clicked item matching neither constant deletes
                // nothing, but the finally block still runs.
                if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteCurrentItem)
                {
                    this.f_deleteMenuItem_Click(null, null);
                }
                else if (e.ClickedItem.Text == MessageClass.constants.ContextMenuClassConstants.deleteSelectedItems)
                {
                    this.deleteSelectedItems();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "f_deleteMenuItem_DropDownItemClicked", ex);

            }
            finally
            {
                if (eDisableEvidenceTreeView != null)
                {
                    eDisableEvidenceTreeView(null, true);
                }

                if (EnableAddToEvidenceListEvent != null)
                {
                    EnableAddToEvidenceListEvent();
                }

                if (eDisableToolStripButtons != null)
                {
                    eDisableToolStripButtons(true);
                }
            }
        }

        /// <summary>
        /// Switches the preview tab control to its comments view. The cast throws if
        /// m_sysMailPreviewTabControl is some other type, and that failure is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void f_addComments_Click(object sender, EventArgs e)
        {
            try
            {
                ((SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl)(m_sysMailPreviewTabControl)).SelectCommentsView();
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "f_addComments_Click", exp);
            }
        }

        #endregion

        #region ClearDataOfAllControls...
        /// <summary>
        /// Calls ckBox_CheckedChanged from outside the class with a null sender and null arguments.
        /// Every exception is swallowed without being logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void CallCkBoxCheckedChangedEvent()
        {
            //GC - Don't delete this.ckBoxCheckedStausChanged is a proxy Method.
            try
            {
                this.ckBox_CheckedChanged(null, null);
            }
            catch (Exception) { };
        }

        /// <summary>
        /// Clears the preview by handing the preview tab control a null object to view. When called
        /// off the UI thread, it first runs itself again through Invoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ClearCurrentPreviewTabControl()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ClearDataOfAllControls(ClearCurrentPreviewTabControl));
                }
                else
                {
                    ((SysFramework.Widgets.SysMessagingPreviewList.TabControls.SysPreviewTabControl)(m_sysMailPreviewTabControl)).SetObjectToView(null);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "ClearCurrentPreviewTabControl", ex);
            }
        }

        #endregion

        #region SetFontTOConversationView...
        /// <summary>
        /// Passes m_font to the conversation view when one exists; with no conversation view, it
        /// does nothing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void SetFontTOConversationView()
        {
            string strHeader = "SetFontTOConversationView";

            try
            {
                if (m_objConversationView != null)
                {
                    m_objConversationView.SetFont(m_font);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, ex);
            }
        }

        #endregion

        #region DeleteSelectedItems...

        /// <summary>
        /// Starts deleting the rows checked in the SELECT_ALL column. The checked-rows test always
        /// reads the plain grid's cache table. With none checked, it shows an information alert and
        /// stops. Otherwise it asks for confirmation, queues deleteCheckedItems on the thread pool
        /// and shows m_objDeleteProgress, which the worker updates and closes. m_DeleteStopped is
        /// reset first, so an earlier stop does not end this run at once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void deleteSelectedItems()
        {
            string strHeader = "deleteSelectedItems";
            try
            {
                this.m_DeleteStopped = false;
                #region To check for npass checked items...
                // bool.TrueString is "True", so the filter reads SELECT_ALL='True' on the cached
                // DataTable.
                DataRow[] f_drSelectedRows = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.SELECT_ALL + "='" + bool.TrueString + "'");

                if (f_drSelectedRows == null || f_drSelectedRows.Length == 0)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_DELETE, Choice.Ok, IconType.Information);
                    return;
                }
                #endregion

                // Only a No answer cancels the delete.
                if (System.Windows.Forms.DialogResult.No == SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_DELETE_SELECTED_ITEMS, Choice.YesNo, IconType.Questionaire))
                {
                    return;
                }

                // The worker is queued first, with null as its state, and the progress dialog is
                // shown afterwards.
                ThreadPool.QueueUserWorkItem(new WaitCallback(deleteCheckedItems), null);

                // m_objDeleteProgress is the same object that the worker reports into and closes.
                ShowProgressDialog(m_objDeleteProgress);
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);
            }
            finally
            {
                strHeader = null;
            }

        }

        /// <summary>
        /// Thread-pool worker that removes bookmarked mails. In the plain grid it walks the rows
        /// whose SELECT_ALL is true; in conversation view it walks the view's selected IDs. For
        /// each mail it removes the row, drops the mail from the evidence dictionary, collects an
        /// audit line, groups the ID under its reader MD5, updates the progress dialog and raises
        /// DecrementEvidenceTreeNodeCountEvent. A failure on one mail is logged and the loop moves
        /// on, while m_DeleteStopped ends the loop early. Afterwards it refreshes the grid, closes
        /// the dialog, and writes the audit and bookmark changes in bulk.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void deleteCheckedItems(Object State)
        {
            string strCompleteMailID = string.Empty;
            string strSubject = string.Empty;
            string strReaderMD5 = string.Empty;
            string strFilePath = string.Empty;
            string strFolderPath = string.Empty;

            List<string> lstMailItems = null;
            List<EventLabel> lstEventLabels = null;
            DataRow[] rows = null;
            DataTable m_LocalTable = null;
            Dictionary<string, List<string>> dictDeletedBookmarks = null;

            try
            {
                // m_LocalTable refers to the grid's own cache table, so removing rows from it
                // changes what the grid shows.
                m_LocalTable = dataGridView_MailItems.m_dtCacheSource;
                lstMailItems = new List<string>();
                lstEventLabels = new List<EventLabel>();
                // Maps each reader MD5 to the complete mail IDs deleted from it. Example: mails m1
                // and m2 from reader A and m3 from reader B give {A: [m1, m2], B: [m3]}.
                dictDeletedBookmarks = new Dictionary<string, List<string>>();

                #region Normal mode, without Conversation view
                if (!IsConversationViewAdded())
                {
                    m_DeleteStopped = false;

                    // Counts only rows actually removed; this number feeds the progress count
                    // shown to the user.
                    int deletedItems = 0;

                    //To get all the items which are checked...
                    rows = m_LocalTable.Select(Mail_DataStore.MailsDTCols.SELECT_ALL + "=" + true);

                    // The filter is built by concatenating the bool true, which gives
                    // SELECT_ALL=True. Select returns a fixed array, so removing rows from the
                    // table during the loop does not disturb the iteration.
                    for (int icount = 0; icount < rows.Length; icount++)
                    {
                        try
                        {
                            // The stop flag is checked before each mail, so a stop request ends
                            // the loop between mails. The cleanup after the loop still runs.
                            if (m_DeleteStopped)
                            {
                                break;
                            }
                            DataRow Rowcollections = rows[icount];

                            // Rechecks the flag on the row itself before deleting it.
                            if (Convert.ToBoolean(Rowcollections[Mail_DataStore.MailsDTCols.SELECT_ALL]))
                            {
                                // READER_MD5 is the key for the bookmark grouping and the
                                // evidence-tree count; FILEPATH goes into the audit text.
                                strCompleteMailID = Convert.ToString(Rowcollections[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                                strSubject = Convert.ToString(Rowcollections[Mail_DataStore.MailsDTCols.SUBJECT]);
                                strFolderPath = Convert.ToString(Rowcollections[Mail_DataStore.MailsDTCols.FOLDERPATH]);
                                strReaderMD5 = Convert.ToString(Rowcollections[Mail_DataStore.MailsDTCols.READER_MD5]);
                                strFilePath = Convert.ToString(Rowcollections[Mail_DataStore.MailsDTCols.FILEPATH]);

                                //delete the row...
                                this.Invoke(new MethodInvoker(delegate { m_LocalTable.Rows.Remove(Rowcollections); }));

                                // Passing false takes the deleted mail out of the evidence
                                // dictionary kept by the business logic.
                                m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(MailID.GetMailIDObject(strCompleteMailID), false);

                                deletedItems++;

                                // Creates the reader's list on first use and appends to it for
                                // later mails.
                                if (dictDeletedBookmarks.ContainsKey(strReaderMD5))
                                {
                                    dictDeletedBookmarks[strReaderMD5].Add(strCompleteMailID);
                                }
                                else
                                {
                                    dictDeletedBookmarks.Add(strReaderMD5, new List<string>());
                                    dictDeletedBookmarks[strReaderMD5].Add(strCompleteMailID);
                                }

                                // lstMailItems and lstEventLabels grow together, one NoLabel per
                                // audit line, so the bulk AddLog can pair them by index.
                                lstMailItems.Add("Delete bookmarked mail :" + strFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                lstEventLabels.Add(EventLabel.NoLabel);

                                // Builds fresh localized progress details for each mail; the count
                                // shown is the number removed so far.
                                Forms.Progress.ProgressDetails objProgress = GetProgressDetailsObjectForDeletion(deletedItems);
                                m_objDeleteProgress.AssignValues(objProgress);
                                // Lets the evidence tree lower the mail count for that reader by
                                // one.
                                if (DecrementEvidenceTreeNodeCountEvent != null)
                                {
                                    DecrementEvidenceTreeNodeCountEvent(strReaderMD5, MailExaminer.Classes.MessageClass.EvidenceType.Mails);
                                }

                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing mail is logged and skipped. Earlier removals stay in
                            // effect and are still logged and bookmarked at the end.
                            m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "deleteCheckedItems :: for", ex);
                            continue;
                        }
                    }

                    // Runs after a stop as well as after a full pass. UpdateSysDataGridView
                    // marshals itself to the UI thread.
                    UpdateSysDataGridView();
                    CloseProgressForm(ref m_objDeleteProgress);
                    //GC: IF forloop completes and there is no records them make panel invisible

                    this.Invoke(new MethodInvoker(delegate
                    {
                        // Selects the first remaining row and calls
                        // CallDataGridViewCellClickFor1stRow; with no rows left, all panels are
                        // cleared.
                        if (dataGridView_MailItems.Rows.Count > 0)
                        {
                            dataGridView_MailItems.Rows[0].Selected = true;
                            CallDataGridViewCellClickFor1stRow();
                        }
                        else
                        {
                            ClearAllControlsData();
                        }
                    }));
                }
                #endregion

                #region Bookmark delete from conversation view mode.
                else
                {
                    // In conversation view, the mails to delete are the view's selected items, not
                    // the SELECT_ALL checks.
                    ArrayList listSelectedMsgIDs = m_objConversationView.GetAllSelectedItems();

                    if (listSelectedMsgIDs != null && listSelectedMsgIDs.Count > 0)
                    {
                        strCompleteMailID = string.Empty;

                        // These fresh lists replace the ones created above, which are still empty
                        // at this point.
                        lstMailItems = new List<string>();
                        lstEventLabels = new List<EventLabel>();
                        for (int icount = 0; icount < listSelectedMsgIDs.Count; icount++)
                        {
                            try
                            {
                                if (m_DeleteStopped)
                                {
                                    break;
                                }
                                // Each selected entry is used as the complete mail ID and as the
                                // key for reading the view's cells.
                                strCompleteMailID = Convert.ToString(listSelectedMsgIDs[icount]);
                                strSubject = Convert.ToString(m_objConversationView.GetCellValue(strCompleteMailID, Mail_DataStore.MailsDTCols.SUBJECT));
                                strFolderPath = Convert.ToString(m_objConversationView.GetCellValue(strCompleteMailID, Mail_DataStore.MailsDTCols.FOLDERPATH));
                                strReaderMD5 = Convert.ToString(m_objConversationView.GetCellValue(strCompleteMailID, Mail_DataStore.MailsDTCols.READER_MD5));
                                // In this mode the file path comes from the reader MD5 through the
                                // business logic rather than from a cell.
                                strFilePath = m_objBusinessLogic.GetSourceFilePathFromMd5(strReaderMD5);

                                //To delete from design UI
                                m_objConversationView.RemoveRow(strCompleteMailID);

                                //Add or delete marked bookmarked item from the list
                                m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(MailID.GetMailIDObject(strCompleteMailID), false);

                                //Deleting from main datatable also
                                rows = m_LocalTable.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strCompleteMailID + "'");
                                // The bookmark grouping is filled only when the mail is also found
                                // in the cache table. The audit line below is added either way.
                                if (rows != null && rows.Length > 0)
                                {
                                    m_LocalTable.Rows.Remove(rows[0]);

                                    if (dictDeletedBookmarks.ContainsKey(strReaderMD5))
                                    {
                                        dictDeletedBookmarks[strReaderMD5].Add(strCompleteMailID);
                                    }
                                    else
                                    {
                                        dictDeletedBookmarks.Add(strReaderMD5, new List<string>());
                                        dictDeletedBookmarks[strReaderMD5].Add(strCompleteMailID);
                                    }
                                }
                                lstMailItems.Add("Delete bookmarked mail :" + strFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                lstEventLabels.Add(EventLabel.NoLabel);

                                //count selected items
                                Forms.Progress.ProgressDetails objProgress = GetProgressDetailsObjectForDeletion(icount + 1);
                                // The count here is the loop position plus one, so it includes
                                // selected entries whose removal failed.
                                m_objDeleteProgress.AssignValues(objProgress);

                                if (DecrementEvidenceTreeNodeCountEvent != null)
                                {
                                    DecrementEvidenceTreeNodeCountEvent(strReaderMD5, MailExaminer.Classes.MessageClass.EvidenceType.Mails);
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "deleteCheckedItems [For Loop 2]", ex);
                                continue;
                            }
                        }
                        // Refreshes the grid and closes the dialog. It then calls
                        // CallGridViewRowClick when the conversation view still has rows, or
                        // clears all panels when it is empty.
                        UpdateSysDataGridView();
                        CloseProgressForm(ref m_objDeleteProgress);

                        if (m_objConversationView.GetTotalRowsCount() > 0)
                            m_objConversationView.CallGridViewRowClick();
                        else
                            ClearAllControlsData();

                    }
                    else
                    {
                        // With nothing selected, the worker only closes the progress dialog.
                        CloseProgressForm(ref m_objDeleteProgress);
                    }
                }
                #endregion

                #region Audit entry addition and Bookmarks entry updation in bulk

                // Both bulk writes run in either mode, and also after a stop, covering just the
                // mails handled up to that point.
                if (lstMailItems.Count > 0)
                    m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, lstMailItems, lstEventLabels);

                // One call per delete run updates the stored bookmarks for every reader in the
                // dictionary.
                if (dictDeletedBookmarks.Count > 0)
                    m_objBusinessLogic.UpdateBookmarks_DB(dictDeletedBookmarks, MessageClass.EvidenceType.Mails, false);

                #endregion
            }
            catch (Exception objException)
            {
                // An exception outside the per-mail loops skips all remaining steps, including the
                // bulk audit and bookmark writes.
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "deleteCheckedItems", objException);
            }
        }

        /// <summary>
        /// Rebuilds and repaints the mail grid. When called from the delete worker, it runs itself
        /// again on the UI thread.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void UpdateSysDataGridView()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(UpdateSysDataGridView));
                }
                else
                {
                    dataGridView_MailItems.UpdateSysGridView();
                    dataGridView_MailItems.Refresh();
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "UpdateSysDataGridView", objException);
            }
        }

        /// <summary>
        /// Closes the given progress form on its own UI thread, running itself again through Invoke
        /// when needed. A null form is ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void CloseProgressForm(ref Forms.Progress p_progress)
        {
            try
            {
                if (p_progress != null)
                {
                    if (p_progress.InvokeRequired)
                    {
                        p_progress.Invoke(new CloseProgressFormDelegate(CloseProgressForm), p_progress);
                    }
                    else
                    {
                        p_progress.Close();
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, "CloseProgressForm", objException);
            }
        }

        /// <summary>
        /// Builds the details shown by the delete progress dialog. These are the title, label and
        /// stop-button text localized to the selected language, this control's font, the
        /// ProgressBar2 image, and the count as text (3 becomes "3").
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        Forms.Progress.ProgressDetails GetProgressDetailsObjectForDeletion(int Count)
        {
            Forms.Progress.ProgressDetails objProgress = new Forms.Progress.ProgressDetails();
            objProgress.FormTitle = this.m_objLocalLibrary.GetString("DELETE_TITLE", MessageClass.str_SelectedLanguage);
            objProgress.objFont = this.m_font;
            objProgress.ProgressCount = Count.ToString();
            objProgress.ProgressImage = Properties.Resources.ProgressBar2;
            objProgress.ProgressLabel = this.m_objLocalLibrary.GetString("DELETE_PROGRESS_LABEL", MessageClass.str_SelectedLanguage);
            objProgress.StopButtonTitle = this.m_objLocalLibrary.GetString("DELETE_STOP_LABEL", MessageClass.str_SelectedLanguage);

            return objProgress;
        }

        #endregion

        #region Mail Level functionalities

        #region MarkAsPrivilege
        /// <summary>
        /// Shows or clears the privilege icon for one mail, running itself again on the UI thread
        /// when needed. It acts only when the grid has rows, is in virtual mode, and the mail ID
        /// matches a cache row. In the plain grid it writes the icon bytes into that row's
        /// PRIVILEGE column, or null to clear it. In conversation view it sets the PRIVILEGE cell
        /// of the view's currently selected item instead.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void MarkAsPrivilege_UI(string CompleteMailID, bool IsMark)
        {
            string strHeader = "MarkAsPrivilege_UI";
            DataRow[] tempRows = null;

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new OnMarkAsPrivilegeMails(MarkAsPrivilege_UI), new object[] { CompleteMailID, IsMark });
                }
                else if (dataGridView_MailItems.Rows.Count > 0 && dataGridView_MailItems.VirtualMode)
                {
                    // Example: ID abc gives the filter COMPLETE_MAIL_ID = 'abc'. Only the first
                    // match is used.
                    tempRows = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + " = '" + CompleteMailID + "'");
                    if (tempRows.Length > 0)
                    {                     
                        //below operation will refresh the grid view
                        if (!IsConversationViewAdded())
                        {
                            if (IsMark)
                            {
                                tempRows[0][Mail_DataStore.MailsDTCols.PRIVILEGE] = MessageClass.PrilivegeImageBytes;
                            }
                            else
                            {
                                tempRows[0][Mail_DataStore.MailsDTCols.PRIVILEGE] = null;
                            }
                        }
                        else
                        {
                            object objItemID = m_objConversationView.GetCurrentlySelectedItem();
                            if (IsMark)
                            {
                                m_objConversationView.SetCellValue(objItemID, Mail_DataStore.MailsDTCols.PRIVILEGE, MessageClass.PrilivegeImageBytes);
                            }
                            else
                            {
                                m_objConversationView.SetCellValue(objItemID, Mail_DataStore.MailsDTCols.PRIVILEGE, null);
                            }
                        }
                    }
                }         
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);
            }
        }

        /// <summary>
        /// Bulk form of MarkAsPrivilege_UI for several mail IDs, with the same thread, row-count
        /// and virtual-mode checks. A null array is treated as empty, so nothing matches. Every
        /// cache row whose COMPLETE_MAIL_ID is in the list is changed. In conversation view, each
        /// cell is addressed by that row's own mail ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void MarkAsPrivilege_UI(string[] CompleteMailID, bool IsMark)
        {
            string strHeader = "MarkAsPrivilege_UI";
            DataRow[] tempRows = null;

            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new OnMarkAsPrivilegeMailsBulk(MarkAsPrivilege_UI), new object[] { CompleteMailID, IsMark });
                }
                else if (dataGridView_MailItems.Rows.Count > 0 && dataGridView_MailItems.VirtualMode)
                {
                    List<string> lstMailIds = new List<string>(CompleteMailID ?? new string[0]);
                    // Scans every cache row and keeps those whose ID is in the list. Example: IDs
                    // [a, c] against rows a, b, c keep a and c; IDs missing from the table are
                    // ignored.
                    tempRows = Array.FindAll(dataGridView_MailItems.m_dtCacheSource.Select(), row => lstMailIds.Contains(Convert.ToString(row[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID])));
                    if (tempRows.Length > 0)
                    {
                        object objItemID;
                        //below operation will refresh the grid view
                        if (!IsConversationViewAdded())
                        {
                            foreach (DataRow datarow in tempRows)
                            {
                                if (IsMark)
                                {
                                    datarow[Mail_DataStore.MailsDTCols.PRIVILEGE] = MessageClass.PrilivegeImageBytes;
                                }
                                else
                                {
                                    datarow[Mail_DataStore.MailsDTCols.PRIVILEGE] = null;
                                }
                            }
                        }
                        else
                        {
                            foreach (DataRow datarow in tempRows)
                            {
                                objItemID = datarow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID];
                                if (IsMark)
                                {
                                    m_objConversationView.SetCellValue(objItemID, Mail_DataStore.MailsDTCols.PRIVILEGE, MessageClass.PrilivegeImageBytes);
                                }
                                else
                                {
                                    m_objConversationView.SetCellValue(objItemID, Mail_DataStore.MailsDTCols.PRIVILEGE, null);
                                }
                            }                            
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);
            }
        }
        #endregion

        /// <summary>
        /// Reports whether the mail grid has any rows. It returns false for an empty grid, and also
        /// when reading the count throws, which is logged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool IsDataPresentInGridView()
        {
            string strHeader = "IsDataPresentInGridView";
            bool flag = false;

            try
            {
                if (dataGridView_MailItems.Rows.Count > 0)
                {
                    flag = true;
                }
            }
            catch (Exception objException)
            {
                m_objLogFile.LogError(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, strHeader, objException);
            }
            return flag;
        }
        #endregion
    }

    #endregion
}

/*
 * Runs two jobs for the mail viewer form: adding selected items to the evidence list, and marking
 * or unmarking selected mails as privileged. For adding, a background worker's DoWork reads rows
 * from the active navigation panel, starts the business-logic add through an asynchronous delegate
 * call, and then waits on a modal progress dialog shown on the UI thread. When the add ends,
 * OnBookMarksCompletion closes that dialog, collects the result with EndInvoke and passes it to
 * AddEvidenceWorkerCompleted, which marshals to the UI thread to re-enable controls and report the
 * count. The privilege buttons queue OnMarkAsPrivelegeClick on the thread pool; it groups mail IDs
 * by source-file hash, sends each group to the business logic and writes audit log entries. Static
 * MessageClass fields (AddBookMark_StopClicked, IsAddToEvidenceisGoingOn,
 * SelectedSearchContextMenuItem) carry state between these steps.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.IO;
using System.Net.Mail;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using System.Windows.Forms;
using System.Data;
using System.Linq;

using TORTEZA = SelriVel;
using TORTEZA.SysMessagingItems;
using CommonUtility;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
    {
        #region Add Event List
        /// <summary>
        /// Delegate to notify event on completion of event add.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objAddEvidenceWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string strMethodName = "f_objAddEvidenceWorker_RunWorkerCompleted()";
            try
            {
                // Runs when DoWork has returned. Because DoWork blocks inside ShowProgressDialog
                // until the progress dialog closes, this normally runs after the asynchronous add
                // has closed that dialog. The reader-to-tab mapping is cleared only when it exists
                // and holds entries, so a null or empty mapping is left untouched.
                System.Collections.Generic.Dictionary<string, string> TabToReaderIdMap = m_objBusinessLogic.getReaderToTabMapping();
                if (TabToReaderIdMap != null && TabToReaderIdMap.Count > 0)
                {
                    m_objBusinessLogic.ClearReaderToTabMapping();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Handles the Bookmarked Completion Event
        /// </summary>
        /// <param name="p_intTotalCount">Bookmarked Count</param>
        /// <param name="CurrentContext">Name of the panel the bookmark was started from</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddEvidenceWorkerCompleted(int p_intTotalCount, string CurrentContext, bool Succeed)
        {
            string strMethodName = "AddEvidenceWorkerCompleted()";
            try
            {
                // Called from OnBookMarksCompletion, which runs on the thread-pool thread of the
                // asynchronous delegate call, so InvokeRequired is normally true. The method then
                // re-enters itself on the UI thread with the same three arguments, and only that
                // second pass touches controls.
                if (InvokeRequired)
                {
                    Invoke(new AddEvidenceComplition(AddEvidenceWorkerCompleted), p_intTotalCount, CurrentContext, Succeed);
                }
                else
                {
                    EnableOrDisableToolSrtipButton(toolStripButton_AddFile, true);
                    EnableOrDisableToolStripMenuItem(addFileToolStripMenuItem, true);
                    m_objBusinessLogic_DisableLoadingToolStrip();
                    // The comparison is case-insensitive because both sides are lower-cased. While
                    // the evidence list panel is current, the add-to-evidence button stays as it
                    // is, because items are not added to the list from the list itself.
                    if (Classes.MessageClass.m_strCurrentContext.ToLower() != "exNavigationPanel_EvidenceList".ToLower())
                    {
                        EnableAddToEvidence();
                    }
                    // Clears the shared flag that marks an add run as in progress. The
                    // empty-selection branch of DoWork clears the same flag when no run is
                    // started.
                    Classes.MessageClass.IsAddToEvidenceisGoingOn = false;
                    EnableExportOption();
                    if (Succeed)
                    {
                        // The alert text is built from two message constants. For p_intTotalCount
                        // 5 it reads "<count text> : 5", then a line break, then the hint on where
                        // to view bookmarks.
                        UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_BOOKMARKED_ITEM_COUNT + " : " + p_intTotalCount + "\r\n" + Classes.MessageClass.constants.UTIL_MSG_VIEW_BOOKMARK_FROM_BOOKMARK_SECTION,
                            SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                    }
                    else
                    {
                        UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_BOOKMARKED_FAILED, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                    }

                    // CurrentContext is the panel name saved as async state when the run began,
                    // not the panel selected now. Only the Mails or Attachments tree is re-enabled
                    // for those two names, and the evidence tree is re-enabled in every case
                    // because DoWork disabled it unconditionally.
                    if (CurrentContext == "exNavigationPanel_Mails")
                    {
                        EnableOrDisableTreeViewControl(trvFolder, true);
                    }
                    else if (CurrentContext == "exNavigationPanel_Attachments")
                    {
                        EnableOrDisableTreeViewControl(treeView_Attachments, true);
                    }
                    EnableOrDisableTreeViewControl(trvEvidence, true);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Adding Event to Event List
        /// on event use to add in event list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objAddEvidenceWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string strMethodName = "f_objAddEvidenceWorker_DoWork()";

            // The duplicate counter is reset at the start of each run, so counts from an earlier
            // run are not carried over.
            this.m_intDupEvidenceCount = 0;
            try
            {
                // e.Argument must be an EvidenceListArguments instance. Any other type throws
                // InvalidCastException here, before any control is disabled, and the exception is
                // logged by the catch below.
                Classes.EvidenceListArguments objEvidenceListArgs = (Classes.EvidenceListArguments)e.Argument;
                ArrayList dataTable = null;
                // The trees to disable are chosen from the context stored in the arguments. The
                // rows to add are chosen by the panel currently selected in the navigation bar.
                if (objEvidenceListArgs.CurrentContext == "exNavigationPanel_Mails")
                {
                    EnableOrDisableTreeViewControl(trvFolder, false);
                    EnableOrDisableTreeViewControl(trvEvidence, false);
                }
                else if (objEvidenceListArgs.CurrentContext == "exNavigationPanel_Attachments")
                {
                    EnableOrDisableTreeViewControl(treeView_Attachments, false);
                    EnableOrDisableTreeViewControl(trvEvidence, false);
                }
                EnableOrDisableTreeViewControl(trvEvidence, false);
                // Only these four panel names lead to an add. For any other selected panel,
                // dataTable stays null and control falls through to the zero-count branch below.
                switch (exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mails":
                        // AddSelectedItems true takes every selected row in the grid. False takes
                        // only the row under the cursor, which is returned as a list as well.
                        if (objEvidenceListArgs.AddSelectedItems)
                        {
                            dataTable = m_objMailsList.GetSelectedRows();
                        }
                        else
                        {
                            dataTable = m_objMailsList.GetCurrentlySelectedRow();
                        }
                        if (dataTable != null && dataTable.Count > 0)
                        {
                            // The shared stop flag is reset before the run starts, and
                            // OnBookMarksCompletion resets it again in its finally block when the
                            // run ends.
                            Classes.MessageClass.AddBookMark_StopClicked = false;
                            Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                            objAddDataToEvidenceListParams.EvidenceList = dataTable;
                            objAddDataToEvidenceListParams.EvidenceType = Classes.MessageClass.EvidenceType.Mails;
                            // Delegate BeginInvoke, a .NET Framework feature, runs
                            // AddDataToEvidenceList on a thread-pool thread. OnBookMarksCompletion
                            // is registered as the callback, and the panel name is passed as
                            // AsyncState so the completion knows which tree to re-enable.
                            AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddDataToEvidenceList);
                            objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                            // ShowProgressDialog marshals to the UI thread with Invoke and shows
                            // the dialog modally, so this worker thread blocks here until
                            // OnBookMarksCompletion closes the dialog.
                            ShowProgressDialog(m_BookmarkProgress);
                        }
                        break;
                    case "exNavigationPanel_Attachments":
                        if (objEvidenceListArgs.AddSelectedItems)
                        {
                            dataTable = m_objAttachmentList.GetSelectedRows();
                        }
                        else
                        {
                            dataTable = m_objAttachmentList.GetCurrentlySelectedRow();
                        }
                        if (dataTable != null && dataTable.Count > 0)
                        {
                            Classes.MessageClass.AddBookMark_StopClicked = false;
                            Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                            objAddDataToEvidenceListParams.EvidenceList = dataTable;
                            // Same flow as the Mails case, but the rows come from the attachment
                            // grid and are tagged as attachments so the business logic stores them
                            // as that evidence type.
                            objAddDataToEvidenceListParams.EvidenceType = Classes.MessageClass.EvidenceType.Attachment;
                            AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddDataToEvidenceList);
                            objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                            ShowProgressDialog(m_BookmarkProgress);
                        }
                        break;
                    case "exNavigationPanel_Search":
                        // LogError is used here only as a trace marker that the Search branch was
                        // entered. No error has occurred at this point.
                        m_objLogFile.LogError(CLASS_NAME, strMethodName, "Inside SearchCase");

                        // The exact menu text selects the single-item path. Any other value,
                        // including the null that the finally block below leaves after every run,
                        // takes the multi-selection path.
                        if (Classes.MessageClass.SelectedSearchContextMenuItem == "Add current item to evidence list")
                        {
                            dataTable = m_objSearchControl.GetCurrentSelectedItem();
                            if (dataTable != null && dataTable.Count > 0)
                            {
                                Classes.MessageClass.AddBookMark_StopClicked = false;
                                Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                                // The search path sets no EvidenceType and calls
                                // AddSearchDataToEvidenceList, because search results are handed
                                // over through the search control rather than the mail or
                                // attachment grids.
                                objAddDataToEvidenceListParams.EvidenceList = dataTable;
                                AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddSearchDataToEvidenceList);
                                objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                                ShowProgressDialog(m_BookmarkProgress);
                            }
                        }
                        else
                        {
                            dataTable = m_objSearchControl.GetSelectedItems();
                            if (dataTable != null && dataTable.Count > 0)
                            {
                                // Logged through LogError as a trace of how many search items were
                                // handed to the add.
                                m_objLogFile.LogError(CLASS_NAME, strMethodName, "GetSelectedItems Count:" + dataTable.Count);
                                Classes.MessageClass.AddBookMark_StopClicked = false;
                                Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                                objAddDataToEvidenceListParams.EvidenceList = dataTable;
                                AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddSearchDataToEvidenceList);
                                objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                                ShowProgressDialog(m_BookmarkProgress);
                            }
                        }

                        break;
                    case "exNavigationPanel_Keyword":
                        m_objLogFile.LogError(CLASS_NAME, strMethodName, "Inside SearchCase");

                        // Mirrors the Search case, but reads from the keyword search control. The
                        // "Inside SearchCase" trace text above is logged for this panel as well.
                        if (Classes.MessageClass.SelectedSearchContextMenuItem == "Add current item to evidence list")
                        {
                            dataTable = m_objKeywordSearchControl.GetCurrentSelectedItem();
                            if (dataTable != null && dataTable.Count > 0)
                            {
                                Classes.MessageClass.AddBookMark_StopClicked = false;
                                Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                                objAddDataToEvidenceListParams.EvidenceList = dataTable;
                                AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddSearchDataToEvidenceList);
                                objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                                ShowProgressDialog(m_BookmarkProgress);
                            }
                        }
                        else
                        {
                            dataTable = m_objKeywordSearchControl.GetSelectedItems();
                            if (dataTable != null && dataTable.Count > 0)
                            {
                                m_objLogFile.LogError(CLASS_NAME, strMethodName, "GetSelectedItems Count:" + dataTable.Count);
                                Classes.MessageClass.AddBookMark_StopClicked = false;
                                Classes.AddDataToEvidenceListParams objAddDataToEvidenceListParams = new Classes.AddDataToEvidenceListParams();
                                objAddDataToEvidenceListParams.EvidenceList = dataTable;
                                AddDataToEvidenceListDelegate objAddDataToEvidenceListDelegate = new AddDataToEvidenceListDelegate(m_objBusinessLogic.AddSearchDataToEvidenceList);
                                objAddDataToEvidenceListDelegate.BeginInvoke(objAddDataToEvidenceListParams, new AsyncCallback(OnBookMarksCompletion), objEvidenceListArgs.CurrentContext);
                                ShowProgressDialog(m_BookmarkProgress);
                            }
                        }
                        break;
                }
                // p_DataTableCount ends up as the number of rows handed to the add, or 0 when no
                // rows were read, in either conversation-view mode.
                int p_DataTableCount = 0;
                if (!m_objMailsList.IsConversationViewAdded())
                {
                    if (dataTable != null)
                    {
                        p_DataTableCount = dataTable.Count;
                    }
                }
                else
                {
                    if (dataTable != null)
                    {
                        p_DataTableCount = dataTable.Count;
                    }
                }
                // With zero rows no asynchronous add was started, so no completion callback will
                // run. This block therefore does the re-enabling that AddEvidenceWorkerCompleted
                // would otherwise do and tells the user the selection was empty. For example, the
                // Search panel with nothing selected gives an empty list, a count of 0, and ends
                // here.
                if (p_DataTableCount <= 0)
                {
                    EnableOrDisableToolSrtipButton(toolStripButton_AddFile, true);

                    EnableOrDisableToolStripMenuItem(addFileToolStripMenuItem, true);
                    EnableExportOption();
                    if (Classes.MessageClass.objSelectedScanType == Classes.MessageClass.ScanType.Advance)
                    {
                        EnableOrDisableTreeViewControlForGIvenContext(objEvidenceListArgs.CurrentContext);
                    }
                    else
                    {
                        EnableOrDisableTreeViewControlForGIvenContext(objEvidenceListArgs.CurrentContext);
                    }
                    EnableOrDisableTreeViewControl(trvEvidence, true);
                    if (Classes.MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList")
                    {
                        EnableAddToEvidence();
                    }
                    // The empty-list alert is raised through Invoke, so this worker thread waits
                    // until the user dismisses it before the in-progress flag below is cleared.
                    ShowMessageEvidenceListEmpty();
                    Classes.MessageClass.IsAddToEvidenceisGoingOn = false;
                    m_objBusinessLogic_DisableLoadingToolStrip();
                }
                dataTable = null;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                // Runs on every exit path, so a context-menu choice applies to one run only and
                // the next run defaults to the multi-selection path.
                Classes.MessageClass.SelectedSearchContextMenuItem = null;
            }
        }

        /// <summary>
        /// Functiom called when BookmarkMethod completes its execution
        /// </summary>
        /// <param name="asyncResult"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnBookMarksCompletion(IAsyncResult asyncResult)
        {
            try
            {
                // The IAsyncResult returned by delegate BeginInvoke is a remoting AsyncResult. Its
                // AsyncDelegate gives back the delegate instance, and EndInvoke must be called on
                // that same instance.
                AsyncResult asyncObj = (AsyncResult)asyncResult;
                AddDataToEvidenceListDelegate addDataToEvidenceThread = (AddDataToEvidenceListDelegate)asyncObj.AsyncDelegate;
                // AsyncState holds the panel name passed to BeginInvoke. Convert.ToString returns
                // an empty string for null, so the context comparisons later simply match nothing.
                string state = Convert.ToString(asyncResult.AsyncState);

                //close progress form and send that it's done
                CloseProgressForm(ref m_BookmarkProgress);
                // EndInvoke rethrows any exception from AddDataToEvidenceList. In that case
                // the catch below reports the run as failed through AddEvidenceWorkerCompleted.
                Classes.BusinessLogic.BookMarksReturnType objReturn = addDataToEvidenceThread.EndInvoke(asyncResult);
                // Passes the count and the success flag from the business-logic result to the
                // completion method, which switches to the UI thread.
                AddEvidenceWorkerCompleted(objReturn.BookMarkedCount, state, objReturn.Succeed);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "OnBookMarksCompletion", ex);
                // On any exception, including one rethrown by EndInvoke, the run is reported as 0
                // items and failed. This still clears the in-progress flag and re-enables the
                // controls.
                AddEvidenceWorkerCompleted(0, Convert.ToString(asyncResult.AsyncState), false);
            }
            finally
            {
                // The stop flag is reset whether the run succeeded, failed or was stopped, so the
                // next run starts clear.
                Classes.MessageClass.AddBookMark_StopClicked = false;
            }
        }

        /// <summary>
        /// used to shows our custom control with threading
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowProgressDialog(SendForReviewProgress p_Progress)
        {
            try
            {
                // A null progress form shows nothing and returns at once, so a caller in DoWork
                // continues without waiting.
                if (p_Progress != null)
                {
                    if (this.InvokeRequired)
                    {
                        // Invoke is synchronous, so the calling worker thread stays blocked for as
                        // long as the dialog below is open.
                        this.Invoke(new ShowProgressDialogDelegate(ShowProgressDialog), p_Progress);
                    }
                    else
                    {
                        // ShowDialog returns only when the form is closed. That form is closed by
                        // CloseProgressForm in OnBookMarksCompletion.
                        p_Progress.ShowDialog();// This is kind of waits for form to close
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgressDialog", ex);
            }
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Despite its name, it only enables: the folder tree for the Mails context or the
        /// attachment tree for the Attachments context. Any other context string, including null,
        /// changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableTreeViewControlForGIvenContext(string CurrentContext)
        {
            try
            {
                if (CurrentContext == "exNavigationPanel_Mails")
                {
                    EnableOrDisableTreeViewControl(trvFolder, true);
                }
                else if (CurrentContext == "exNavigationPanel_Attachments")
                {
                    EnableOrDisableTreeViewControl(treeView_Attachments, true);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableTreeViewControlForGIvenContext", ex);
            }
        }
        /// <summary>
        /// Uses the same marshal-then-retry pattern as the other helpers here: off the UI thread it
        /// re-invokes itself through Invoke, and on the UI thread it disables the add-to-evidence
        /// button. The inner try logs a failure to set Enabled without letting it reach the outer
        /// handler.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableAddToEvidence()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new DisableToolStipControls(DisableAddToEvidence));
                }
                else if (this.InvokeRequired == false)
                {
                    //This try catch will fix Function Call parameter is invalid - System.Windows.Forms.ToolStripControlHost control still being referenced.
                    try
                    {
                        toolStripButton_AddToEvidenceList.Enabled = false;
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "DisableAddToEvidence()", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableAddToEvidence()", ex);
            }
        }

        /// <summary>
        /// Counterpart of DisableAddToEvidence. It marshals to the UI thread if needed and enables
        /// the add-to-evidence button, logging any exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableAddToEvidence()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new DisableToolStipControls(EnableAddToEvidence));
                }
                else if (this.InvokeRequired == false)
                {
                    toolStripButton_AddToEvidenceList.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableAddToEvidence()", ex);
            }
        }

        /// <summary>
        /// Sets both privilege buttons together. OnMarkAsPrivelegeClick calls it with false before
        /// it starts and with true in its finally block, so the buttons cannot be pressed again
        /// while a marking pass runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Enable_Disable_PrilivegeToolStrip(bool f_IsEnable)
        {
            const string strMethodName = "Enable_Disable_PrilivegeToolStrip";
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new ShowIndexLoadingControl(Enable_Disable_PrilivegeToolStrip), f_IsEnable);
                }
                else if (this.InvokeRequired == false)
                {
                    toolStripButton_Privilege.Enabled = f_IsEnable;
                    toolStripButton_RemovePrivilege.Enabled = f_IsEnable;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Marshals to the UI thread and shows the empty-selection alert. When reached through
        /// Invoke, the calling thread waits until the alert is closed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowMessageEvidenceListEmpty()
        {
            try
            {
                if (this.InvokeRequired == true)
                {
                    this.Invoke(new DisableToolStipControls(ShowMessageEvidenceListEmpty));
                }
                else if (this.InvokeRequired == false)
                {
                    try
                    {
                        UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_EMPTY_EVIDENCE_LIST, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "ShowMessageEvidenceListEmpty()", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowMessageEvidenceListEmpty()", ex);
            }
        }

        #endregion


        /// <summary>
        /// Forwards the click to the shared add-to-evidence handler, so both buttons behave the
        /// same.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripButton6_Click(object sender, EventArgs e)
        {

            toolStrip_AddToEvidenceList_Click(sender, e);
        }

        /// <summary>
        /// Queues the marking work on the thread pool. The boxed true becomes obj in
        /// OnMarkAsPrivelegeClick and selects marking.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripButton_Privilege_Click(object sender, EventArgs e)
        {
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(OnMarkAsPrivelegeClick), true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripButton_RemovePrivilege_Click(object sender, EventArgs e)
        {
            // Same as the privilege button, but the boxed false selects unmarking.
            System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(OnMarkAsPrivelegeClick), false);            
        }

        /// <summary>
        /// Opens the log viewer only when both the current case ID and the case name are non-empty.
        /// Otherwise it shows the no-case alert.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void toolStripButton_LogReport_Click(object sender, EventArgs e)
        {
            const string strMethodName = "toolStripButton_LogReport_Click";
            ViewLogs objViewLog = null;
            List<string> lstUnIndexedFiles = null;
            try
            {
                if (!string.IsNullOrEmpty(Classes.MessageClass.i_CurrentCaseID) && !string.IsNullOrEmpty(Classes.MessageClass.str_CurrentCaseName))
                {
                    // The keys of the completed-files dictionary become the list that the viewer
                    // receives as CompletedFileReaderMd5.
                    lstUnIndexedFiles = m_objAllFileData.GetAllCompletedFiles_Dic().Keys.ToList();
                    objViewLog = new ViewLogs(m_objSYSLocal, m_objBusinessLogic);
                    // The export event is wired before ShowDialog, so exports requested from the
                    // modal viewer reach f_objViewLog_eOnExportIndexedLogs while it is open.
                    objViewLog.eOnExportIndexedLogs += new ViewLogs.ExportIndexedLogs(f_objViewLog_eOnExportIndexedLogs);
                    objViewLog.CompletedFileReaderMd5 = lstUnIndexedFiles;
                    objViewLog.ShowDialog();
                }
                else
                {
                    UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_NO_CASE_OPEN, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void f_objViewLog_eOnExportIndexedLogs(Dictionary<string, MailXaminerCommonUtility.ExportValue> p_objDic)
        {
            const string strMethodName = "f_objViewLog_eOnExportIndexedLogs";
            try
            {
                // Passes the viewer's dictionary to ExportOption with the "mails" target and the
                // flag set to true.
                ExportOption("mails", true, p_objDic);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread. It collects mail IDs from the active panel, updates the
        /// mails grid, groups the IDs by source-file hash, sends each group to
        /// MarkGivenMailAsPrivilege, and then writes one audit message per item through AddLog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnMarkAsPrivelegeClick(object obj)          
        {
            string strMethodName = "toolStripButton_Privilege_Click";
            string strFileID = string.Empty;
            string strReaderGuid = string.Empty;
            string strMailUniqueId = string.Empty;
            string strSubject = string.Empty;
            string strFolderPath = string.Empty;
            string strSourceFilePath = string.Empty;
            bool isDataPresent = false;
            List<string> messageDetails = null;
            List<Table_Column.EventLabel> evenType = null;
            bool p_IsMarkedAsPrivilege = false;
            Dictionary<string, List<string>> objFileIdToMailIdGroup = null;

            try
            {
                // The UI is locked before any work: the privilege buttons and the navigation bar
                // are disabled and the loading strip is shown. The finally block reverses all
                // three, including after the early returns below.
                Enable_Disable_PrilivegeToolStrip(false);
                EnableOrDisableNavigationBar(exNavigationBar, false);
                m_objBusinessLogic_EnableLoadingToolStrip();
                // obj must be a boxed bool, as queued by the two privilege buttons. Any other
                // value throws here and is logged by the outer catch.
                p_IsMarkedAsPrivilege = (bool)obj;
                objFileIdToMailIdGroup = new Dictionary<string, List<string>>();
                // Only the Mails, Search and Keyword panels build groups. For any other panel no
                // group is added, so no mail is marked.
                switch (exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mails":
                        {
                            // The mails grid returns DataRow objects, and the ID, subject and
                            // folder path are read from its columns.
                            ArrayList p_arlSelectedRow = m_objMailsList.GetSelectedRows();
                            // With no selected rows the user is alerted and the method returns.
                            // The finally block still restores the UI.
                            if (p_arlSelectedRow.Count <= 0)
                            {
                                UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_SELECT_ITEM_FOR_PRIVILEGE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                                return;
                            }
                            strFileID = string.Empty;

                            List<string> messageIdList = new List<string>();
                            messageDetails = new List<string>();
                            evenType = new List<Table_Column.EventLabel>();

                            for (int i = 0; i < p_arlSelectedRow.Count; i++)
                            {
                                DataRow dr = (DataRow)p_arlSelectedRow[i];
                                strMailUniqueId = Convert.ToString(dr[Classes.Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                                strSubject = Convert.ToString(dr[Classes.Mail_DataStore.MailsDTCols.SUBJECT]);
                                strFolderPath = Convert.ToString(dr[Classes.Mail_DataStore.MailsDTCols.FOLDERPATH]);

                                messageIdList.Add(strMailUniqueId);

                                // The grid row is updated before the business logic is called. The
                                // grid is redrawn once, after the loop.
                                m_objMailsList.MarkAsPrivilege_UI(strMailUniqueId, p_IsMarkedAsPrivilege);

                                // The file ID is resolved only once, from the first row's reader
                                // GUID, and every row of this panel is grouped under it. For
                                // example, selected rows A and B give the single entry {hash of
                                // A's source file: [A, B]}.
                                if (string.IsNullOrEmpty(strFileID))
                                {
                                    MailID objMailID = MailID.GetMailIDObject(strMailUniqueId);
                                    strReaderGuid = objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                    strSourceFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(strReaderGuid);
                                    strFileID = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(strReaderGuid);
                                }

                                if (p_IsMarkedAsPrivilege)
                                {
                                    // Each row adds one audit message, prefixed "Mark as
                                    // Privilege" or "Unmark as Privilege", with the source file
                                    // path, folder path and subject.
                                    messageDetails.Add("Mark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                }
                                else
                                {
                                    messageDetails.Add("Unmark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                }

                                evenType.Add(Table_Column.EventLabel.PreviewMessage);
                            }
                            m_objMailsList.RefreshGridView();
                            // The dictionary was created empty in this call, so this Add cannot
                            // meet an existing key.
                            objFileIdToMailIdGroup.Add(strFileID, messageIdList);
                        }
                        break;
                    case "exNavigationPanel_Search":
                        {
                            MailID objMailID = null;
                            // Search results are MailID objects rather than DataRows. The subject
                            // and folder path are therefore read through the search control's
                            // GetCellValue.
                            ArrayList SelectedRows = m_objSearchControl.GetSelectedItems();
                            if (SelectedRows.Count <= 0)
                            {
                                UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_SELECT_ITEM_FOR_PRIVILEGE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                                return;
                            }

                            // The mails grid is updated only when it holds data, because the
                            // selected search items may not be loaded there.
                            isDataPresent = m_objMailsList.IsDataPresentInGridView();
                            strReaderGuid = string.Empty;

                            messageDetails = new List<string>();
                            evenType = new List<Table_Column.EventLabel>();
                            for (int i = 0; i < SelectedRows.Count; i++)
                            {
                                // Each item has its own try: an item that fails to cast or resolve
                                // is logged and skipped, and the remaining items are still
                                // processed.
                                try
                                {
                                    objMailID = (MailID)SelectedRows[i];
                                    strMailUniqueId = objMailID.GetUniqueID();
                                    strReaderGuid = objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                    strSourceFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(strReaderGuid);
                                    strFileID = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(strReaderGuid);
                                    strSubject = Convert.ToString(m_objSearchControl.GetCellValue(objMailID, Classes.Mail_DataStore.MailsDTCols.SUBJECT));
                                    strFolderPath = Convert.ToString(m_objSearchControl.GetCellValue(objMailID, Classes.Mail_DataStore.MailsDTCols.FOLDERPATH));

                                    if (isDataPresent)
                                    {
                                        m_objMailsList.MarkAsPrivilege_UI(strMailUniqueId, p_IsMarkedAsPrivilege);
                                    }

                                    // Groups IDs by source-file hash. For example, items a and b
                                    // from reader X with hash m1, and c from reader Y with hash
                                    // m2, give {m1: [a, b], m2: [c]}, so MarkGivenMailAsPrivilege
                                    // is called twice.
                                    if (objFileIdToMailIdGroup.ContainsKey(strFileID))
                                    {
                                        objFileIdToMailIdGroup[strFileID].Add(strMailUniqueId);
                                    }
                                    else
                                    {
                                        objFileIdToMailIdGroup.Add(strFileID, new List<string>());
                                        objFileIdToMailIdGroup[strFileID].Add(strMailUniqueId);
                                    }

                                    if (p_IsMarkedAsPrivilege)
                                    {
                                        messageDetails.Add("Mark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                    }
                                    else
                                    {
                                        messageDetails.Add("Unmark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                    }

                                    evenType.Add(Table_Column.EventLabel.PreviewMessage);
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                                }
                            }
                        }
                        break;
                    case "exNavigationPanel_Keyword":
                        {
                            MailID objMailID = null;
                            ArrayList SelectedRows = m_objKeywordSearchControl.GetSelectedItems();
                            if (SelectedRows.Count <= 0)
                            {
                                UtilShowAlert(Classes.MessageClass.constants.UTIL_MSG_SELECT_ITEM_FOR_PRIVILEGE, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.INFORMATION);
                                return;
                            }

                            isDataPresent = m_objMailsList.IsDataPresentInGridView();
                            strReaderGuid = string.Empty;

                            messageDetails = new List<string>();
                            evenType = new List<Table_Column.EventLabel>();
                            for (int i = 0; i < SelectedRows.Count; i++)
                            {
                                try
                                {
                                    // The exact type is checked, so items in the keyword list that
                                    // are not MailID objects are skipped without a log entry.
                                    if (SelectedRows[i].GetType() == typeof(MailID))
                                    {
                                        objMailID = (MailID)SelectedRows[i];
                                        strMailUniqueId = objMailID.GetUniqueID();
                                        strReaderGuid = objMailID.m_objFolderID.m_objMailboxId.m_strReaderID;
                                        strSourceFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(strReaderGuid);
                                        strFileID = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(strReaderGuid);
                                        strSubject = Convert.ToString(m_objKeywordSearchControl.GetCellValue(objMailID, Classes.Mail_DataStore.MailsDTCols.SUBJECT));
                                        strFolderPath = Convert.ToString(m_objKeywordSearchControl.GetCellValue(objMailID, Classes.Mail_DataStore.MailsDTCols.FOLDERPATH));

                                        if (isDataPresent)
                                        {
                                            m_objMailsList.MarkAsPrivilege_UI(strMailUniqueId, p_IsMarkedAsPrivilege);
                                        }

                                        if (objFileIdToMailIdGroup.ContainsKey(strFileID))
                                        {
                                            objFileIdToMailIdGroup[strFileID].Add(strMailUniqueId);
                                        }
                                        else
                                        {
                                            objFileIdToMailIdGroup.Add(strFileID, new List<string>());
                                            objFileIdToMailIdGroup[strFileID].Add(strMailUniqueId);
                                        }

                                        if (p_IsMarkedAsPrivilege)
                                        {
                                            messageDetails.Add("Mark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                        }
                                        else
                                        {
                                            messageDetails.Add("Unmark as Privilege :" + strSourceFilePath + " Folder path :" + strFolderPath + " Subject :" + strSubject);
                                        }

                                        evenType.Add(Table_Column.EventLabel.PreviewMessage);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
                                }
                            }
                        }
                        break;
                }
                // One business-logic call is made per source-file group, carrying that group's
                // mail IDs and the mark or unmark flag.
                if (objFileIdToMailIdGroup != null && objFileIdToMailIdGroup.Count > 0)
                {
                    foreach (string strKey in objFileIdToMailIdGroup.Keys)
                    {
                        m_objBusinessLogic.MarkGivenMailAsPrivilege(objFileIdToMailIdGroup[strKey], strKey, p_IsMarkedAsPrivilege);
                    }
                }

                //Added for Logging
                m_objBusinessLogic.AddLog(Classes.MessageClass.i_CurrentCaseID, messageDetails, evenType);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, ex);
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the privilege buttons,
                // the loading strip and the navigation bar are always restored.
                Enable_Disable_PrilivegeToolStrip(true);
                strMethodName = null;
                strFileID = null;
                strReaderGuid = null;
                messageDetails = null;
                objFileIdToMailIdGroup = null;
                strMailUniqueId = null;
                strFolderPath = null;
                strSourceFilePath = null;
                messageDetails = null;
                evenType = null;
                m_objBusinessLogic_DisableLoadingToolStrip();
                EnableOrDisableNavigationBar(exNavigationBar, true);
            }
        }

        /// <summary>
        /// Builds "&lt;destination&gt;\_&lt;id&gt;" after trimming trailing backslashes from the
        /// destination path, so for "Out\" and "42" it gives "Out\_42". The conversation-view
        /// header checkbox is changed only when a file exists at that path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckConversationViewHeaderCheckBox(string Conversation_UniqueFolderID, bool CheckCheckBox)
        {
            try
            {
                string strConversationFilePath = Classes.MessageClass.str_AppDestinationPath.TrimEnd(@"\".ToCharArray()) + @"\_" + Conversation_UniqueFolderID;
                if (File.Exists(strConversationFilePath))
                {
                    if (CheckCheckBox)
                    {
                        m_objMailsList.CheckHeaderCheckBoxOfConversationView();
                    }
                    else
                    {
                        m_objMailsList.UnCheckHeaderCheckBoxOfConversationView();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckConversationViewHeaderCheckBox", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CheckDataGridTopCheckBox(string UniqueFolderID, bool CheckCheckBox)
        {
            try
            {
                string strClassDataObjectPath = Classes.MessageClass.str_AppDestinationPath.TrimEnd(@"\".ToCharArray()) + @"\" + "_" + UniqueFolderID;
                // The main grid's header checkbox is checked or unchecked according to
                // CheckCheckBox, whether or not any file exists.
                if (CheckCheckBox)
                {
                    m_objMailsList.CheckCKBox();
                }
                else
                {
                    m_objMailsList.UnCheckCKBox();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckDataGridTopCheckBox", ex);
            }
        }
    }
}

/*
 * Handles clicks on the mail grid of the mail-list control and the header controls placed over it,
 * and clears, binds and previews its data. Picture-box clicks sort the grid, and the header check
 * box marks every row of the virtual-mode cache table and adds or removes each mail from the
 * business-logic selection. A cell click records its arguments in PreviousCellDgvCellEventArgs,
 * sets MessageClass.MailPreviewInProgress and starts a BackgroundWorker. The worker's DoWork
 * either applies a row's checkbox or loads the mail from the database, writes it to a temporary
 * EML file and returns it as the result. RunWorkerCompleted passes that mail to
 * SetObjectToViewOnRunWorkerCOmpleted, which logs a view event, shows it in the preview tab
 * control and re-enables the list and toolbar. Methods that may be called from other threads
 * re-post themselves through Invoke before touching controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;

using TORTEZA;
using TORTEZA.SysMessagingItems;
using TORTEZA.MessagingHelper;

using Logger;

using SysFramework.Tools.SysDataGridView;

using MailExaminer.Classes;

namespace MailExaminer.UserControls
{
    public partial class MailsList : UserControl
    {
        /// <summary>
        /// Sorts the grid by the column tied to the clicked picture box's Name: pict_Attachment,
        /// pict_Duplicate and pict_Lock select the attachment, duplicate and privilege columns, and
        /// any other name does nothing. A sender that is not a PictureBox fails the cast, and the
        /// exception is logged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_pictBox_Click(Object sender, EventArgs e)
        {
            string METHOD_NAME = "m_pictBox_Click";
            try
            {
                // The cast needs sender to be a PictureBox; a different control type throws and
                // goes to the logging catch block.
                PictureBox pictbox = (PictureBox)sender;
                switch (pictbox.Name)
                {
                    case "pict_Attachment":
                        dataGridView_MailItems.sortGridViewTable(Mail_DataStore.MailsDTCols.ATTACHMENT);
                        break;
                    case "pict_Duplicate":
                        dataGridView_MailItems.sortGridViewTable(Mail_DataStore.MailsDTCols.DUPLICATE);
                        break;
                    case "pict_Lock":
                        dataGridView_MailItems.sortGridViewTable(Mail_DataStore.MailsDTCols.PRIVILEGE);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// method to clear the PictureBox and CheckBox Controls placed on DataGridView at runtime
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearControlsPacedOnDataGridView()
        {
            // Removes every PictureBox and CheckBox child of the mail grid, including the header
            // check box that addCheckBox adds, and leaves other child controls in place.
            ControlCollection controlCollection = null;
            try
            {// try to collect all the controls placed on DataGridView at runtime
                controlCollection = dataGridView_MailItems.Controls;
                if (controlCollection != null && controlCollection.Count > 0)
                {// if control collection is not null and not empty
                    // The loop runs over a copied list because removing controls from the live
                    // collection while enumerating it would make foreach throw.
                    foreach (Control control in controlCollection.Cast<Control>().ToList())
                    {
                        try
                        {
                            // The runtime type's full name is compared, so only exact PictureBox
                            // and CheckBox instances match; a subclass has a different full name
                            // and stays on the grid.
                            if (control.GetType().ToString().ToLower() == "System.Windows.Forms.PictureBox".ToLower())
                            {// if control is of type PictureBox then remove it
                                dataGridView_MailItems.Controls.Remove(control);
                            }
                            else if (control.GetType().ToString().ToLower() == "System.Windows.Forms.CheckBox".ToLower())
                            {// if control is of type CheckBox then remove it
                                dataGridView_MailItems.Controls.Remove(control);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Each control has its own try block, so a failed removal is logged
                            // and the loop goes on to the remaining controls.
                            m_objLogFile.LogError(CLASS_NAME, "ClearControlsPacedOnDataGridView", ex);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearControlsPacedOnDataGridView", ex);
            }
        }

        /// <summary>
        /// Adding CheckBox Dynamically.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addCheckBox()
        {
            try
            {
                // Row index -1 asks for the header row, so this is the header cell of column 0,
                // clipped to the visible part because the last argument is true.
                System.Drawing.Rectangle rect = dataGridView_MailItems.GetCellDisplayRectangle(0, -1, true);
                this.ckBox.Size = new Size(18, 18);
                this.ckBox.BackColor = Color.Transparent;
                this.ckBox.Location = rect.Location;
                // The check box is moved 8 pixels right and 2 down from the header cell's corner;
                // a header cell at (0,0) puts the 18 by 18 box at (8,2).
                this.ckBox.Location = new Point(rect.Location.X + 8, rect.Location.Y + 2);
                // Adding it to the grid's Controls draws it over the header cell, and it is one of
                // the controls ClearControlsPacedOnDataGridView later removes.
                dataGridView_MailItems.Controls.Add(this.ckBox);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "addCheckBox", ex);
            }
        }

        /// <summary>
        /// Due to different ways of Mail import (As part of folder extraction, As individual mail import and backup import)
        /// we are no more creating any control(s) on mail list at any stage. Control data has to be
        /// clear / bind / reset again and again, in 3 way search functionality, in 3 way tree node clicking
        /// functionality etc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearGridViewRows()
        {
            try
            {
                // Called from a worker thread, the method re-posts itself to the UI thread through
                // Invoke and returns, so the body runs only on the UI thread.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ClearRowsOfDataGrid(ClearGridViewRows));
                    return;
                }
                // The cache is replaced by a new empty DataTable rather than cleared, and only
                // when one already exists; a null cache stays null, and the old table's rows are
                // left untouched in that instance.
                if (dataGridView_MailItems.m_dtCacheSource != null)
                {
                    dataGridView_MailItems.m_dtCacheSource = new DataTable();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearGridViewRows", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UncheckTopCkBoxWithoutUncheckingTreeNode()
        {
            try
            {
                // Setting Checked raises CheckedChanged synchronously, so m_blUnChkTreeNode is
                // false while those handlers run and is set back to true afterwards.
                m_blUnChkTreeNode = false;
                ckBox.Checked = false;
                m_blUnChkTreeNode = true;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "UncheckTopCkBoxWithoutUncheckingTreeNode", ex);
            }
        }

        /// <summary>
        /// Runs when the header check box changes. It records the new state for the current
        /// navigation context and disables the box while it works. If m_blChkTopCkBox is set, it
        /// only re-enables the box. Otherwise, in virtual mode with a non-empty cache, it writes
        /// the state into every row's SELECT_ALL value and passes eligible rows to the
        /// business-logic selection.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ckBox_CheckedChanged(object sender, EventArgs e)
        {
            string m_StrMailSubject = string.Empty;
            MailID mailID = null;
            DataTable VirtualModeDataTable = null;
            string m_strCompleteMailId = string.Empty;
            string m_StrReaderMD5 = string.Empty;

            try
            {
                // The context is matched case-insensitively, and only the three named contexts
                // keep their own header state; any other context leaves all three flags unchanged.
                if (MessageClass.m_strCurrentContext != null)
                {
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_Mails".ToLower())
                    {
                        MessageClass.MailNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_Attachments".ToLower())
                    {
                        MessageClass.AttachNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                    if (MessageClass.m_strCurrentContext.ToLower() == "exNavigationPanel_EvidenceList".ToLower())
                    {
                        MessageClass.EvidenceNaviBarTopChkBoxChecked = ckBox.Checked;
                    }
                }
                this.DisableHeaderCheckBox();
                // With m_blChkTopCkBox set, the header changed on its own (for example, after a
                // single row was toggled), so the rows are not rewritten and the box is just
                // enabled again.
                if (m_blChkTopCkBox == true)
                {
                    this.EnableHeaderCheckBox();
                    return;
                }
                // Only a virtual-mode grid with at least one cached row is walked; otherwise the
                // method goes straight to the refresh and re-enable steps.
                if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.VirtualMode && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                {
                    VirtualModeDataTable = dataGridView_MailItems.m_dtCacheSource;
                    m_strCompleteMailId = Convert.ToString(VirtualModeDataTable.Rows[0][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                    mailID = MailID.GetMailIDObject(m_strCompleteMailId);
                    bool blCheckBoxChecked = this.ckBox.Checked;
                    for (int iLoop = 0; iLoop < VirtualModeDataTable.Rows.Count; iLoop++)
                    {
                        // m_bChecked stays true for the whole loop and is reset only after the
                        // grid has been refreshed below.
                        m_bChecked = true;
                        m_strCompleteMailId = Convert.ToString(VirtualModeDataTable.Rows[iLoop][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                        mailID = MailID.GetMailIDObject(m_strCompleteMailId);
                        m_StrReaderMD5 = Convert.ToString(VirtualModeDataTable.Rows[iLoop][Mail_DataStore.MailsDTCols.READER_MD5]);

                        // Every row's SELECT_ALL is written, including rows that the next test
                        // skips, so all rows show the header's state even when they are not added
                        // to the selection.
                        VirtualModeDataTable.Rows[iLoop][Mail_DataStore.MailsDTCols.SELECT_ALL] = ckBox.Checked;
                        // Process the item when unchecking, when importance is not available, or when the item is important.
                        if (ckBox.Checked == false || VirtualModeDataTable.Columns.Contains(Mail_DataStore.MailsDTCols.IMPORTANCE) == false ||
                            Convert.ToBoolean(VirtualModeDataTable.Rows[iLoop][Mail_DataStore.MailsDTCols.IMPORTANCE]) == true)
                        {
                            // When checking a three-row table whose IMPORTANCE values are true,
                            // false, true, all three rows are marked but only the first and third
                            // reach the business logic; unchecking, or a table without an
                            // IMPORTANCE column, passes every row. Both calls run only while
                            // m_blChkFlg is true; otherwise rows are only marked in the table.
                            if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                            {//If current context is EvidenceList. As there in evidencelist no privilege or non privileged mail present					  
                                if (m_blChkFlg == true)
                                    m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(mailID, ckBox.Checked);
                            }
                            else
                            {//If current context is anything else than EvidenceList. As in other 3 tabs view option are available 
                                // Outside the evidence list the selection also carries the reader
                                // MD5 read from the row, which the evidence dictionary call does
                                // not take.
                                if (m_blChkFlg == true)
                                    m_objBusinessLogic.AddMailIdToSelectedList(mailID, m_StrReaderMD5, ckBox.Checked);
                            }
                        }
                    }
                    if (VirtualModeDataTable.Rows.Count > 0)
                    {
                        m_strCompleteMailId = Convert.ToString(VirtualModeDataTable.Rows[0][Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                        MailID postID = (MailID.GetMailIDObject(m_strCompleteMailId));
                        string strLastUniqueFolderID = ((GenericItemID)postID).m_objFolderID.GetUniqueFolderID();
                    }
                }

                // Refresh redraws the virtual-mode cells from the updated table, EndEdit commits
                // any pending cell edit, and only then is the header enabled again.
                dataGridView_MailItems.Refresh();
                m_bChecked = false;
                dataGridView_MailItems.EndEdit();
                this.EnableHeaderCheckBox();
            }
            catch (Exception ex)
            {
                // On failure the header box is enabled again directly so it does not stay
                // disabled; context flags already written are kept.
                ckBox.Enabled = true;
                m_objLogFile.LogError(CLASS_NAME, "ckBox_CheckedChanged", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CallDataGridViewCellClickFor1stRow()
        {
            try
            {
                // Simulates a click on column 2 of the first row and goes through the normal click
                // path, so the preview worker starts for row 0 exactly as for a user click. The
                // sender is null, which the click handler never reads.
                DataGridViewCellEventArgs objCellEvent = new DataGridViewCellEventArgs(2, 0);
                dataGridView_MailItems_CellClick(null, objCellEvent);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CallDataGridViewCellClickFor1stRow", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CallCelllClick()
        {
            // Nothing happens until a cell has been clicked at least once. The replay keeps the
            // previous row but uses column 1, and it stores the new arguments as the previous
            // click before running the click handler.
            if (this.PreviousCellDgvCellEventArgs != null)
            {
                DataGridViewCellEventArgs objCellEvent = new DataGridViewCellEventArgs(1, PreviousCellDgvCellEventArgs.RowIndex);
                this.PreviousCellDgvCellEventArgs = objCellEvent;
                dataGridView_MailItems_CellClick(dataGridView_MailItems, this.PreviousCellDgvCellEventArgs);
            }
        }

        /// <summary>
        /// Starts a background load for a clicked cell. Header clicks and right-button presses are
        /// ignored. Otherwise, the toolbar's export and delete buttons are disabled through
        /// eEnableDisable_ToolStripBtn, the click is stored in PreviousCellDgvCellEventArgs,
        /// MailPreviewInProgress is set and the worker runs with the click arguments. The cursor is
        /// reset in every case.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // RowIndex -1 -> ColumnIndex 1 == Sort at Head Column of DataGridview
                // Mono raises CellClick on a right-button press too; that click is the menu's (CellMouseClick).
                if (e.RowIndex < 0 || Control.MouseButtons == MouseButtons.Right)
                {
                    return;
                }

                // To disable export and delete button while mail preview is in 
                // progress in back thread
                if (eEnableDisable_ToolStripBtn != null)
                {
                    eEnableDisable_ToolStripBtn(false);
                }

                // A new worker is built for each click and replaces the field's previous
                // reference; the completion path sets the field back to null once the preview is
                // shown.
                m_objBgWorkerFileListOnSysGrid = new System.ComponentModel.BackgroundWorker();
                if (!m_objBgWorkerFileListOnSysGrid.IsBusy)
                {
                    this.PreviousCellDgvCellEventArgs = e;
                    m_objBgWorkerFileListOnSysGrid.DoWork += new DoWorkEventHandler(m_objBgWorkerFileListOnSysGrid_DoWork);
                    m_objBgWorkerFileListOnSysGrid.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_objBgWorkerFileListOnSysGrid_RunWorkerCompleted);
                    MessageClass.MailPreviewInProgress = true;
                    // The click arguments go to DoWork as p_e.Argument, which DoWork uses to tell
                    // a grid click from a duplicate-mail request.
                    m_objBgWorkerFileListOnSysGrid.RunWorkerAsync(e);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_MailItems_CellClick", ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerFileListOnSysGrid_DoWork(object sender, DoWorkEventArgs p_e)
        {
            // Runs on the worker thread. It disables the mail list, then sends a DupMailInfo
            // argument to AssignMailToTabView and any other argument, taken as
            // DataGridViewCellEventArgs, to DataGridViewClicked. Whatever the called code stores
            // in p_e.Result reaches RunWorkerCompleted.
            string METHOD_NAME = "m_objBgWorkerFileListOnSysGrid_DoWork";
            DupMailInfo dupMailInfo = new DupMailInfo();
            try
            {
                EnableOrDisableMailListControl(false);

                // Only the short type names are compared, not namespaces; an argument that matches
                // neither type fails the cast below and the exception is logged, leaving Result
                // null.
                if (p_e.Argument.GetType().Name.Equals(dupMailInfo.GetType().Name))
                {
                    dupMailInfo = (DupMailInfo)p_e.Argument;
                    AssignMailToTabView(dupMailInfo.strMailID, dupMailInfo.strReaderID);
                }
                else
                {
                    DataGridViewCellEventArgs objEvent = (DataGridViewCellEventArgs)p_e.Argument;
                    DataGridViewClicked(objEvent.RowIndex, objEvent.ColumnIndex, p_e);
                }
            }
            catch (Exception ex)
            {
                // Every exception is caught here, so RunWorkerCompleted sees no error and a null
                // Result unless a result was set before the failure.
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// Method to disable mail list control.
        /// Internally it is calling two more methods to properly disable desired controls.
        /// 1. DisableDataGridAction() -> for disabling Mail Item list DataGridview.
        /// 2. EnableOrDisableGridView(false) -> for disabling all the controls on the Conversation view tab
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableMailControl()
        {
            try
            {
                // check if Conversation view tab is active or not
                bool blConversationViewActive = IsConversationViewAdded();
                // Exactly one target is disabled: the conversation view's controls when that tab
                // is present, otherwise the mail grid through DisableDataGridAction.
                if (blConversationViewActive == true)
                {// Conversation view is active
                    // Disable all the controls of Conversation View tab and set property's to false
                    m_objConversationView.EnableOrDisableGridView(false);
                }
                else
                {
                    DisableDataGridAction();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableMailControl", ex);
            }
        }

        /// <summary>
        /// Deletes the temporary EML file of the previously previewed mail and then the preview's
        /// temporary files. The path comes from the conversation field when the conversation view
        /// is present, otherwise from the grid field. DataGridView_GetMail and
        /// Conversation_CellClick_GetMail set these fields and leave them null when no mail was
        /// loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteEmlFileAndPreviewFiles()
        {
            try
            {
                //delete previous selected file's emlfile
                bool blConversationViewActive = IsConversationViewAdded();
                if (blConversationViewActive == false)
                {
                    m_objBusinessLogic.DeleteFile(m_PreviouslySelectedMailsEmlFilePath);
                }
                else
                {
                    m_objBusinessLogic.DeleteFile(m_PreviouslySelectedConversationMailsEmlFilePath);
                }
                //delete previous preview's temporary files created
                m_objBusinessLogic.DeletePreviewFiles();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DeleteEmlFileAndPreviewFiles", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGridViewClicked(int RowIndex, int ColumnIndex, DoWorkEventArgs p_e)
        {
            const string METHOD_NAME = "DataGridViewClicked";
            // Comments are cleared before anything else so a failed lookup does not leave the
            // previous mail's comment in place.
            m_SelectedMailComments = null;
            try
            {
                // The grid row index is used directly as the index into the cache table, so grid
                // rows and cache rows must stay in the same order; an index past the table's end
                // throws and is logged.
                DataRow dgvRow = dataGridView_MailItems.m_dtCacheSource.Rows[RowIndex];
                string ColumnName = dataGridView_MailItems.Columns[ColumnIndex].Name;
                // A click in the SELECT_ALL column applies that row's checkbox; any other column
                // loads the mail for preview. The -1 test repeats the guard in the click handler,
                // which already drops header rows.
                if (ColumnName.ToLower() == Mail_DataStore.MailsDTCols.SELECT_ALL.ToLower() &&
                    RowIndex != -1)
                {// if the user Click over CheckBox for any MailID
                    DataGrid_SelectAll_Col_Val(RowIndex, ColumnIndex, dgvRow);
                }
                else
                {
                    DataGridView_GetMail(RowIndex, dgvRow, p_e);
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// Applies one row's checkbox to the selection from the worker thread. In the evidence
        /// list, rows whose IMPORTANCE is false are refused. Otherwise, the row's checkbox value
        /// decides whether its mail is added to or removed from the evidence dictionary or the
        /// selected list. A pending cell edit is then committed on the UI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGrid_SelectAll_Col_Val(int RowIndex,
            int ColumnIndex, DataRow dgvRow)
        {
            string strCompleteMailId = string.Empty;
            string strReaderMD5 = string.Empty;
            MailID objMailID = null;
            bool blMailCheckBoxChecked = false;

            try
            {
                DataGridViewCheckBoxCell MailCheckBoxCell = null;
                // Avoid checking of items, which are not important to the current context.
                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList"
                                && Convert.ToBoolean(dgvRow[Mail_DataStore.MailsDTCols.IMPORTANCE]) == false)
                {
                    // The refused row gets no selection change; the grid is handed to
                    // UnableDataGridAction and pending window messages are pumped before
                    // returning.
                    UnableDataGridAction(ref dataGridView_MailItems);
                    Application.DoEvents();

                    return;
                }

                MailCheckBoxCell = (DataGridViewCheckBoxCell)dataGridView_MailItems[ColumnIndex, RowIndex];
                strCompleteMailId = Convert.ToString(dgvRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                strReaderMD5 = Convert.ToString(dgvRow[Mail_DataStore.MailsDTCols.READER_MD5]);
                objMailID = MailID.GetMailIDObject(strCompleteMailId);
                // TryParse leaves the flag false for any value other than the texts True or False;
                // a null cell value throws on ToString, is logged, and nothing is selected.
                bool.TryParse(MailCheckBoxCell.Value.ToString(), out blMailCheckBoxChecked);

                if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                {
                    //If current context is EvidenceList. As there in evidencelist no privilege or non privileged mail present					   
                    if (Convert.ToBoolean(dgvRow[Mail_DataStore.MailsDTCols.IMPORTANCE]))
                        m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(objMailID, blMailCheckBoxChecked);
                }
                else
                {
                    //If current context is anything else than EvidenceList. As in other 3 tabs view option are available 
                    m_objBusinessLogic.AddMailIdToSelectedList(objMailID, strReaderMD5, blMailCheckBoxChecked);
                }

                // The commit step runs only when CheckUncheckOnlyTopCkBox returns true.
                if (CheckUncheckOnlyTopCkBox())
                {
                    // This code runs on the worker thread, so the commit is sent to the UI thread
                    // through Invoke, and it happens only when the current cell holds an
                    // uncommitted edit.
                    this.Invoke((MethodInvoker)delegate
                    {
                        if (dataGridView_MailItems.IsCurrentCellDirty)
                        {
                            dataGridView_MailItems.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DataGrid_VirtualMode_SelectAll_Val_Changed",
                    ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DataGridView_GetMail(int RowIndex, DataRow dgvRow,DoWorkEventArgs p_e)
        {
            // Loads the clicked row's mail on the worker thread, writes it as an EML file in the
            // temporary EML folder and places the Mail in p_e.Result, or null when the database
            // returns nothing. The row's comment and row index are stored for later use.
            string METHOD_NAME = "DataGridView_VirtualMode_GetMail";
            string m_strEmlToSave = string.Empty;
            string m_strEmlDestinationPath = string.Empty;
            string m_strCompleteMailId = string.Empty;
            string m_StrReaderGUID = null;
            object objMailObject = null;
            MailManipulator objMailManipulator = null;
            Mail objMail = null;
            try
            {
                // An empty grid returns early without setting p_e.Result, so the completion
                // handler gets null.
                if (dataGridView_MailItems.RowCount <= 0)
                {
                    return;
                }
                MessageClass.LastMailListDGVRowIndexSelected = RowIndex;

                // The reader MD5 column serves as the reader key for the database lookup, together
                // with the complete mail id and the current case id.
                m_StrReaderGUID = Convert.ToString(dgvRow[Mail_DataStore.MailsDTCols.READER_MD5]);
                m_strCompleteMailId = Convert.ToString(dgvRow[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID]);
                MailID postID = (MailID.GetMailIDObject(m_strCompleteMailId));
                m_SelectedMailComments = Convert.ToString(dgvRow[Mail_DataStore.MailsDTCols.COMMENTS]);


                objMailObject = m_objBusinessLogic.GetMail_DB(m_StrReaderGUID, MessageClass.i_CurrentCaseID, m_strCompleteMailId,false);
                if (objMailObject != null)
                {
                    objMail = (Mail)objMailObject;
                    objMailObject = null;
                    // A mail without an EML path gets its mail id plus .eml; an id of 1234 gives
                    // 1234.eml.
                    if (string.IsNullOrEmpty(objMail.m_strEMLFilePath))
                    {
                        objMail.m_strEMLFilePath = objMail.m_objMail_ID.m_strMailID + ".eml";
                    }
                    m_strEmlDestinationPath = m_objBusinessLogic.GetTempEmlFolderPath();
                    // Only the file name of the stored path is kept and joined to the temporary
                    // folder, so a stored path ending in y.eml becomes y.eml inside the temporary
                    // EML folder.
                    m_strEmlToSave = Path.Combine(m_strEmlDestinationPath, Path.GetFileName(objMail.m_strEMLFilePath));
                    objMail.m_strEMLFilePath = m_strEmlToSave;
                    objMailManipulator = new MailManipulator();
                    objMailManipulator.convertEmailItemToEml(ref objMail, m_strEmlToSave, m_strEmlDestinationPath);
                    // The written path is kept so DeleteEmlFileAndPreviewFiles can remove this
                    // file when another mail is chosen; it becomes null when no mail was found.
                    m_PreviouslySelectedMailsEmlFilePath = objMail.m_strEMLFilePath;
                }
                else
                {
                    objMail = null;
                    m_PreviouslySelectedMailsEmlFilePath = null;
                }
                // This assignment carries the loaded mail, or null, to RunWorkerCompleted.
                p_e.Result = objMail;

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            objMailManipulator = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Conversation_CellClick_GetMail(Object TagValue, DoWorkEventArgs e)
        {
            // Loads a conversation-view mail identified by its tag, the complete mail id, and
            // writes it as an EML file in the temporary folder just like the grid path. It sets
            // ConversationMailPreviewInProgress for the duration and clears it in the finally
            // block on every exit.
            string METHOD_NAME = "Conversation_CellClick_GetMail";
            string strCompleteMailId = string.Empty;
            string m_strEmlToSave = string.Empty;
            string m_strEmlDestinationPath = string.Empty;
            MailID objMailID = null;
            string strReaderGUID = null;
            object objMailObject = null;
            MailManipulator objMailManipulator = null;
            Mail objMail = null;
            try
            {
                MessageClass.ConversationMailPreviewInProgress = true;
                MessageClass.LastConversationRowTagSelected = TagValue;
                strCompleteMailId = Convert.ToString(TagValue);
                objMailID = MailID.GetMailIDObject(strCompleteMailId);

                // Unlike the grid path, the reader MD5 is looked up from the reader id carried
                // inside the mail id, and the comment is read from the conversation view's cell.
                strReaderGUID = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(((GenericItemID)objMailID).m_objFolderID.m_objMailboxId.m_strReaderID);
                m_SelectedConversationMailComments = Convert.ToString(m_objConversationView.GetCellValue
                                                                    (TagValue, Mail_DataStore.MailsDTCols.COMMENTS));

                // The database key here is the mail id's unique id rather than the tag text.
                objMailObject = m_objBusinessLogic.GetMail_DB(strReaderGUID, MessageClass.i_CurrentCaseID, objMailID.GetUniqueID(),false);
                if (objMailObject != null)
                {
                    objMail = (Mail)objMailObject;
                    if (string.IsNullOrEmpty(objMail.m_strEMLFilePath))
                    {
                        objMail.m_strEMLFilePath = objMail.m_objMail_ID.m_strMailID + ".eml";
                    }
                    m_strEmlDestinationPath = m_objBusinessLogic.GetTempEmlFolderPath();
                    m_strEmlToSave = Path.Combine(m_strEmlDestinationPath, Path.GetFileName(objMail.m_strEMLFilePath));
                    objMail.m_strEMLFilePath = m_strEmlToSave;
                    objMailManipulator = new MailManipulator();
                    objMailManipulator.convertEmailItemToEml(ref objMail, m_strEmlToSave, m_strEmlDestinationPath);
                    // The path is stored in the conversation field, so
                    // DeleteEmlFileAndPreviewFiles picks it when the conversation view is present.
                    m_PreviouslySelectedConversationMailsEmlFilePath = objMail.m_strEMLFilePath;
                }
                else
                {
                    objMail = null;
                    m_PreviouslySelectedConversationMailsEmlFilePath = null;
                }
                // A null event-args object is allowed; the EML file and stored path are still
                // produced, but no result is returned.
                if (e != null)
                {
                    e.Result = objMail;
                }

                Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                // Clearing the locals does not drop the mail, because e.Result still refers to it.
                MessageClass.ConversationMailPreviewInProgress = false;
                objMailObject = null;
                objMailManipulator = null;
                objMail = null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetProperConversationCheckBoxVal(Object ConversationCheckBoxVal)
        {
            bool blMailCheckBoxChecked = false;
            try
            {
                // Only the text checked, in any letter case, gives true; any other value gives
                // false, and a null value throws on ToString, is logged, and also returns false.
                if (ConversationCheckBoxVal.ToString().ToLower() == "checked")
                {
                    blMailCheckBoxChecked = true;
                }
                else
                {
                    blMailCheckBoxChecked = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetProperConversationCheckBoxVal", ex);
            }
            return blMailCheckBoxChecked;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Conversation_SelectAll_Col_Value_Changed(Object TagValue, bool Checked)
        {
            // Mirrors a conversation-view checkbox into the main cache row with the same complete
            // mail id, updates the top check box and the conversation header, and adds or removes
            // the mail from the evidence dictionary or selected list.
            string METHOD_NAME = "Conversation_SelectAll_Col_Value_Changed";
            string strCompleteMailId = string.Empty;
            string strReaderMD5 = string.Empty;
            MailID objMailID = null;
            try
            {
                bool blConversationMailCheckBoxChecked = Checked;
                strCompleteMailId = Convert.ToString(TagValue);
                objMailID = MailID.GetMailIDObject(strCompleteMailId);
                strReaderMD5 = m_objBusinessLogic.GetSourceFileMd5FromReaderGUID(((GenericItemID)objMailID).m_objFolderID.m_objMailboxId.m_strReaderID);

                if (blConversationMailCheckBoxChecked)
                {
                    DataRow[] objDataRowSelectAll;
                    // Single quotes are doubled so the id stays one string literal in the filter;
                    // an id a'b is searched as 'a''b'. If no row matches, index 0 throws, the
                    // exception is logged and nothing else changes.
                    objDataRowSelectAll = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID + "='" + strCompleteMailId.Replace("'", "''") + "'");
                    //Changing value of the column in DataView, which is added at the Stage of defining virtual mode.
                    objDataRowSelectAll[0][Mail_DataStore.MailsDTCols.SELECT_ALL] = true;

                    CheckUncheckOnlyTopCkBox();
                    DataRow[] drSelectAll;
                    // Counts every cache row whose SELECT_ALL compares equal to the text True,
                    // which true.ToString() gives.
                    drSelectAll = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.SELECT_ALL
                                                                                    + "='" + true.ToString() + "'");
                    // If No of Check box left unchecked is 0, recheck the header Check box without Calling any event that can make it unchecked.
                    if (drSelectAll != null && drSelectAll.Length >= GetConversationViewRowsCount())
                    {
                        CheckHeaderCheckBoxOnlyOfConversationView();
                    }
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {//If current context is EvidenceList. As there in evidencelist no privilege or non privileged mail present					   
                        if (Convert.ToBoolean(objDataRowSelectAll[0][Mail_DataStore.MailsDTCols.IMPORTANCE]))
                            m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(objMailID, blConversationMailCheckBoxChecked);
                    }
                    else
                    {	  //If current context is anything else than EvidenceList. As in other 3 tabs view option are available 
                        m_objBusinessLogic.AddMailIdToSelectedList(objMailID, strReaderMD5, blConversationMailCheckBoxChecked);
                    }
                }
                else
                {
                    DataRow[] drSelectAll = dataGridView_MailItems.m_dtCacheSource.Select(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID
                                                                                                + "='" + strCompleteMailId.Replace("'", "''") + "'");
                    drSelectAll[0][Mail_DataStore.MailsDTCols.SELECT_ALL] = false;
                    CheckUncheckOnlyTopCkBox();

                    // Unchecking any single mail always clears the conversation header.
                    UnCheckHeaderCheckBoxOnlyOfConversationView();
                    if (MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList")
                    {//If current context is EvidenceList. As there in evidencelist no privilege or non privileged mail present					   
                        // As with checking, only rows whose IMPORTANCE is true leave the evidence
                        // dictionary in the evidence list context.
                        if (Convert.ToBoolean(drSelectAll[0][Mail_DataStore.MailsDTCols.IMPORTANCE]))
                            m_objBusinessLogic.AddOrDeleteSelectedItemFromEvidenceDict(objMailID, blConversationMailCheckBoxChecked);
                    }
                    else
                    {	  //If current context is anything else than EvidenceList. As in other 3 tabs view option are available 
                        m_objBusinessLogic.AddMailIdToSelectedList(objMailID, strReaderMD5, blConversationMailCheckBoxChecked);
                    }
                }
            }
            catch (Exception ex)
            {

                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void m_objBgWorkerFileListOnSysGrid_RunWorkerCompleted(object sender,
            System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs after DoWork; because the worker is built in the click handler on the UI
            // thread, this handler runs on the UI thread. A null result is passed on as null, and
            // the grid path always uses false for the conversation flag.
            try
            {
                Mail objMail = null;
                if (e.Result != null)
                {
                    objMail = (Mail)e.Result;
                }
                this.SetObjectToViewOnRunWorkerCOmpleted(objMail, false);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "m_objBgWorkerFileListOnSysGrid_RunWorkerCompleted", ex);
            }
            // The in-progress flag is cleared even when showing the mail threw an exception.
            MessageClass.MailPreviewInProgress = false;            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetObjectToViewOnRunWorkerCOmpleted(Mail p_objMail, bool ConversationViewActive)
        {
            // Shared completion step for the grid and conversation previews. A non-null mail gets
            // its source file path resolved, a view event logged, and its folder path expanded
            // before it reaches the preview tab control. The list is then enabled again and the
            // matching in-progress flag is cleared. The toolbar buttons are enabled again on every
            // exit.
            const string METHOD_NAME = "SetObjectToViewOnRunWorkerCOmpleted";
            String strContext;
            string strSourceFilePath = string.Empty;
            try
            {
                // A null mail, from a checkbox click or a failed load, is logged and the list is
                // enabled again; the finally block still enables export and delete again.
                if (p_objMail == null)
                {
                    m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, "Mail object is null");
                    EnableOrDisableMailListControl(true);
                    return;
                }

                strSourceFilePath = m_objBusinessLogic.GetSourceFilePathFromReaderGUID(
                    ((GenericItemID)p_objMail.m_objMail_ID).m_objFolderID.m_objMailboxId.m_strReaderID);

                // Clicks in column 0 are not recorded as view events; other clicks log one event
                // for the case.
                if (PreviousCellDgvCellEventArgs != null && 
                    PreviousCellDgvCellEventArgs.ColumnIndex != 0)
                {// do not want to capture all the events 
                    // The logged text reads: View mail :, the source file path, Folder path :, the
                    // folder path, Subject :, the subject, MD5 :, and the MD5.
                    strContext = "View mail :" + strSourceFilePath + " Folder path :" + p_objMail.m_strFolderPath + " Subject :" + p_objMail.Subject + " MD5 :" + p_objMail.MD5;
                    m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, strContext,
                        TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column.EventLabel.View);
                }

                // binding complete path with mail pre folder path before sending
                p_objMail.m_strFolderPath = m_objBusinessLogic.GetCompleteMailPath(strSourceFilePath, p_objMail.m_strFolderPath);

                m_sysMailPreviewTabControl.SetObjectToView(p_objMail);

                // In either view the worker reference is dropped and the mail list is enabled
                // again.
                if (!ConversationViewActive)
                { // not conversation control
                    m_objBgWorkerFileListOnSysGrid = null;
                    EnableOrDisableMailListControl(true);
                }
                else
                {// conversation control
                    m_objBgWorkerFileListOnSysGrid = null;
                    EnableOrDisableMailListControl(true);
                }

                if (!ConversationViewActive)
                {
                    MessageClass.MailPreviewInProgress = false;
                }
                else
                {
                    MessageClass.ConversationMailPreviewInProgress = false;
                }
                Application.DoEvents();
            }
            catch (Exception ex)
            {
                // On failure the matching flag is cleared and the list is enabled again, so an
                // exception does not leave the list disabled or a preview marked as running.
                if (!ConversationViewActive)
                {
                    MessageClass.MailPreviewInProgress = false;
                }
                else
                {
                    MessageClass.ConversationMailPreviewInProgress = false;
                }
                EnableOrDisableMailListControl(true);
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            finally
            {
                // Calling for the two tabs(Conversation view and Mail view) 
                // Re-enable export button once the preview is done
                if (eEnableDisable_ToolStripBtn != null)
                {
                    eEnableDisable_ToolStripBtn(true);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearAllControlsData()
        {
            try
            {
                
                // A call from another thread is re-posted to the UI thread and returns there; only
                // the UI-thread call reaches ClearData.
                if (this.InvokeRequired)
                {
                    this.Invoke(new ClearDataOfAllControls(ClearAllControlsData));
                    return;
                }
                else
                {
                    ClearData();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearAllControlsData", ex);
            }
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void ClearDuplicateControls()
        {
            const string METHOD_NAME = "ClearDuplicateControls";
            try
            {
                // The duplicate list is cleared only when it has been created; a null reference is
                // skipped.
                if (m_objDupMailList != null)
                {
                    m_objDupMailList.ClearGridViewRows();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ClearData()
        {
            try
            {
                // Unlike ClearGridViewRows, this empties the existing cache table in place, so
                // everything holding that table sees no rows. The grid is then updated, the stored
                // comment is cleared, and the preview is emptied.
                if (dataGridView_MailItems != null && dataGridView_MailItems.m_dtCacheSource != null)
                {
                    dataGridView_MailItems.m_dtCacheSource.Clear();
                }
                if (dataGridView_MailItems != null)
                {
                    dataGridView_MailItems.UpdateSysGridView();
                }
                m_SelectedMailComments = null;
                if (m_sysMailPreviewTabControl != null)
                {
                    m_sysMailPreviewTabControl.SetObjectToView(null);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearData", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetNullObjectToSysMailPreviewTabControl()
        {
            try
            {
                // A null preview control throws here, and the exception is logged, so the call has
                // no other effect.
                m_sysMailPreviewTabControl.SetObjectToView(null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetNullObjectToSysMailPreviewTabControl", ex);
            }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void BindDataTableToDataGridView(DataTable dataTableToBind)
        {
            try
            {
                // Binding is handed to the business logic, which receives the mail grid and the
                // table to bind.
                m_objBusinessLogic.BindDataTableToDataGridView(dataGridView_MailItems, dataTableToBind);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "BindDataTableToDataGridView", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void DisableHeaderCheckBox()
        {
            try
            {
                // Re-posts itself to the UI thread when needed; ckBox_CheckedChanged pairs this
                // with EnableHeaderCheckBox so the header cannot be toggled while rows are being
                // updated.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableControl(DisableHeaderCheckBox));
                    return;
                }
                ckBox.Enabled = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableHeaderCheckBox", ex);
            }
        }

    }
}

/*
 * Keeps the mail list's check boxes and selection consistent and maps what the user selected back
 * to rows of the grid's cached DataTable (m_dtCacheSource). The normal grid and the conversation
 * view both resolve to DataRows by looking up the COMPLETE_MAIL_ID value in that table and taking
 * the first match. In normal view, the checked set is every row whose SELECT_ALL value is true.
 * The header check box is kept in step with the rows through the flags m_blChkTopCkBox and
 * m_blUnchkFlg. Methods that touch controls marshal themselves onto the UI thread with Invoke and
 * the delegate types declared at the end, and most of them log failures instead of throwing.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Resources;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Logger;
using MailExaminer;
using MailExaminer.Classes;
using MailExaminer.Forms;
using MailXaminerCommonUtility;
using MRG.Controls.UI;
using File = System.IO.File;

namespace MailExaminer.UserControls
{
    public partial class MailsList : UserControl
    {
        /// <summary>
        /// Bundles a row's tag object with the MouseButtons value of the click, so both can be
        /// passed as one argument.
        /// </summary>
        internal class ConversationRowClickedParams
        {
            internal Object TagValue;
            internal MouseButtons objMouseButtons;
        }
        /// <summary>
        /// Bundles a row's tag object with the new state of that row's check box.
        /// </summary>
        internal class ConversationRowCheckBoxParams
        {
            internal Object TagValue;
            internal Boolean CheckBoxValue;
        }
        #region Fields

        /// <summary>
        /// Passed to SwitchView by the two menu handlers to choose between the flat grid and the
        /// conversation view.
        /// </summary>
        internal enum View { NormalView, ConversationView };
        #endregion
        /// <summary> Uncheck the Top CheckBox when not all records are selected. </summary>
        /// <example> 
        /// This method UnChecks the Top Checkbox.
        /// <code>
        /// UnCheckTopCkBox();
        /// </code> 
        /// </example>
        /// <seealso cref="UncheckOnlyCkBox"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnCheckTopCkBox()
        {
            try
            {
                // When called from a worker thread, the method re-runs itself on the UI thread
                // through Invoke and returns, so the checkbox is only ever changed on the thread
                // that owns it.
                if (ckBox.InvokeRequired)
                {
                    this.Invoke(new delUnCheckTopCkBox(UnCheckTopCkBox), null);
                    return;
                }
                // m_blChkTopCkBox is true only while the checkbox is being unchecked here, and it
                // is set back to false right afterward. Any code that reads the flag during the
                // Checked change sees true only when the change was made by this method.
                m_blChkTopCkBox = true;
                ckBox.Checked = false;
                m_blChkTopCkBox = false;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CheckTopCkBox", ex);
            }
        }

#region Implementation of delegate_Attachment_List

/// <summary>
/// Uncheck the Top CheckBox when one single row is Unchecked.
/// </summary>
/// <example> 
/// This method UnChecks the Top Checkbox.
/// <code>
/// UncheckOnlyCkBox();
/// </code> 
/// </example>
[MethodImpl(MethodImplOptions.NoInlining)]
        internal void UncheckOnlyCkBox()
{
    try
    {
        // Same marshalling as UnCheckTopCkBox: a call from another thread is replayed on the UI
        // thread and the original call returns at once.
        if (ckBox.InvokeRequired)
        {
            this.Invoke(new delUnChkOnlyCkBox(UncheckOnlyCkBox), null);
            return;
        }
        // This uses the opposite flag convention from UnCheckTopCkBox: m_blUnchkFlg is false
        // during the change. Afterward it is always left true, even if it was false before the
        // call.
        m_blUnchkFlg = false;
        ckBox.Checked = false;
        m_blUnchkFlg = true;
    }
    catch (Exception ex)
    {
        m_objLogFile.LogError(CLASS_NAME, "UnCheckAllDataGridViewRows", ex);
    }
}

/// <summary>
/// This method Unchecks all the rows in the DataGridView only.
/// </summary>
/// <example> 
/// This method UnChecks all the records only.
/// <code>
/// UnCheckAllDataGridViewRows();
/// </code> 
/// </example>
[MethodImpl(MethodImplOptions.NoInlining)]
        internal void UnCheckAllDataGridViewRows()
{
    try
    {
        // Unlike the two methods above, this neither marshals to the UI thread nor touches either
        // flag. It must therefore run on the UI thread, and anything that reacts to the Checked
        // change sees the flags as they already are.
        ckBox.Checked = false;
    }
    catch (Exception ex)
    {
        m_objLogFile.LogError(CLASS_NAME, "UnCheckAllDataGridViewRows", ex);
    }
}

#endregion

#region Event Handlers

/// <summary>
/// Event Handler for the RowsAdded event of the dataGridView_MailItems
/// </summary>
/// <param name="sender">Object which triggered this event.</param>
/// <param name="e">Infomation about the event.</param>
[MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            string GridView_MailID = string.Empty;
            DataGridViewRow objRow = null;
            DataRow[] drResults = null;

            // Every failure in this handler is swallowed without logging. For example, a
            // non-boolean IMPORTANCE value stops the formatting of the remaining added rows
            // without any trace.
            try
            {
                // The Invoked call does all the work, so the original call does nothing further.
                if (this.InvokeRequired)
                {
                    this.Invoke(new
                    DataGridViewRowAdded(dataGridView_MailItems_RowsAdded), new object[] { sender, e });
                }
                else
                {
                    // The column indexer returns null when no column has that name, so each column
                    // is changed only if it exists. Setting NullValue to null makes empty image
                    // cells show nothing instead of the grid's default missing-image placeholder.
                    if ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT] != null)
                    {
                        ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.ATTACHMENT]).DefaultCellStyle.NullValue = null;
                    }

                    if ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE] != null)
                    {
                        ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.DUPLICATE]).DefaultCellStyle.NullValue = null;
                    }

                    if ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE] != null)
                    {
                        ((DataGridViewImageColumn)dataGridView_MailItems.Columns[Mail_DataStore.MailsDTCols.PRIVILEGE]).DefaultCellStyle.NullValue = null;
                    }

                    // Rows are marked only in the evidence list context, and only when the review
                    // table has rows to compare against.
                    if (MailExaminer.Classes.MessageClass.m_strCurrentContext == "exNavigationPanel_EvidenceList" && m_objBusinessLogic.ReviewMailDT != null && m_objBusinessLogic.ReviewMailDT.Rows.Count > 0)
                    {
                        // e.RowIndex and e.RowCount describe one contiguous block. For example,
                        // RowIndex 5 and RowCount 3 visit rows 5, 6 and 7.
                        for (int iRowIndex = e.RowIndex; iRowIndex < e.RowIndex + e.RowCount; iRowIndex++)
                        {
                            objRow = dataGridView_MailItems.Rows[iRowIndex];

                            GridView_MailID = Convert.ToString(objRow.Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                            // The row's mail ID is placed between single quotes in a DataTable
                            // filter expression, and only the first matching review row is read.
                            drResults = m_objBusinessLogic.ReviewMailDT.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, "='", GridView_MailID, "'"));

                            if (drResults != null && drResults.Length > 0)
                            {
                                // A review row whose IMPORTANCE value is false is shown in red
                                // strikeout. A true value leaves the row's style unchanged.
                                if ((Convert.ToBoolean(drResults[0][Mail_DataStore.MailsDTCols.IMPORTANCE]) == false))
                                {
                                    objRow.DefaultCellStyle.ForeColor = Color.Red;
                                    objRow.DefaultCellStyle.Font = new Font(this.Font, FontStyle.Strikeout);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Runs the RowsAdded handling of the dataGridView_MailItems for the given rows.
        /// </summary>
        /// <param name="RowIndex">Index of the first added row.</param>
        /// <param name="NumberOfRowsAdded">Number of rows added.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void CallDataGridViewRowAddedEvent(int RowIndex, int NumberOfRowsAdded)
        {
            try
            {
                // Builds the same event arguments the grid would raise for the block of rows and
                // calls the handler directly. This lets callers re-apply the row formatting to
                // rows already in the grid without adding any rows.
                DataGridViewRowsAddedEventArgs objRowsAdded = new DataGridViewRowsAddedEventArgs(RowIndex, NumberOfRowsAdded);
                dataGridView_MailItems_RowsAdded(dataGridView_MailItems, objRowsAdded);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CallDataGridViewRowAddedEvent", ex);
            }
        }
        /// <summary>
        /// Get all the checked rows.
        /// </summary>
        /// <returns>DataRows corresponding to the selected DataGridView rows.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetSelectedRowsOfConversationView()
        {
            string strMethodName = "GetSelectedRowsOfConversationView";

            ArrayList hshcompleteMailIDs = null;

            ArrayList hshSelectedRows = null;

            DataRow[] drResults = null;

            try
            {
                hshcompleteMailIDs = m_objConversationView.GetAllSelectedItems();
                // The result list is created only after GetAllSelectedItems returns. If that call
                // throws, the method logs the error and returns null rather than an empty list.
                hshSelectedRows = new ArrayList();

                // Each selected item is cast to string as it is enumerated, so a non-string item
                // throws outside the inner try and ends the loop. Whatever was collected up to
                // that point is returned.
                foreach (string strHashKey in hshcompleteMailIDs)
                {
                    ////find corresponding dataRows and store in list

                    try
                    {
                        // The per-item try means a failed lookup is logged and skipped. IDs with
                        // no matching row in the cache table add nothing, so the result can be
                        // shorter than the selection.
                        if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                        {
                            drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, " = '", strHashKey, "'"));
                            if (drResults != null && drResults.Length > 0)
                                hshSelectedRows.Add(drResults[0]);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, strMethodName + "[For Loop]", exp);
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exp);
            }
            finally
            {
                // Only the locals are cleared here. hshSelectedRows is left as it is because it is
                // the return value.
                strMethodName = null;
                hshcompleteMailIDs = null;
                drResults = null;
            }

            return hshSelectedRows;
        }

/// <summary>
/// This function checks if both the conversation count is maximum and all items of Dg_Mails are checked
/// Works for both Conversationview and normalview
/// </summary>
[MethodImpl(MethodImplOptions.NoInlining)]
public bool CheckUncheckOnlyTopCkBox()
{
    string strMethodName = "CheckUncheckOnlyTopCkBox";
    bool isTopChkBoxChecked = false;
    try
    {
        // The header counts as fully checked only when the cache table has at least one row and
        // every row's SELECT_ALL value is true. For example, 10 of 10 takes this branch, while 9
        // of 10 or an empty table take the else branch. A null cache table throws, is logged, and
        // the method returns false.
        if (dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0 && dataGridView_MailItems.m_dtCacheSource.Select(string.Concat(Mail_DataStore.MailsDTCols.SELECT_ALL, "= true")).Length == dataGridView_MailItems.m_dtCacheSource.Rows.Count)
        {
            // When the top box is already checked, only the conversation view's header is brought
            // into line, which avoids setting the top box again.
            if (ckBox.Checked)
            {
                CheckHeaderCheckBoxOnlyOfConversationView();
                return true;
            }
            CheckHeaderCheckBoxOnlyOfConversationView();
            CheckTopCkBox();
            isTopChkBoxChecked = true;
        }
        else
        {
            // Mirror case: when the top box is already unchecked, only the conversation view
            // header is cleared and the method returns false.
            if (!ckBox.Checked)
            {
                UnCheckHeaderCheckBoxOnlyOfConversationView();
                return false;
            }
            // UnCheckTopCkBox raises m_blChkTopCkBox during the change, so the top box is cleared
            // here without that change being treated like an ordinary uncheck.
            UnCheckHeaderCheckBoxOnlyOfConversationView();
            UnCheckTopCkBox();
            isTopChkBoxChecked = false;
        }
    }
    catch (System.Exception exp)
    {
        m_objLogFile.LogError(CLASS_NAME, strMethodName, exp);
    }
    // Returns true only when every row is checked. The early returns above give the same answer as
    // these two paths.
    return isTopChkBoxChecked;
}
        /// <summary>
        /// Get all the checked rows.
        /// </summary>
        /// <returns>DataRows corresponding to the selected DataGridView rows.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetSelectedRows()
        {
            ArrayList arlSelectedRows = new ArrayList();
            ArrayList hshcompleteMailIDs = null;
            DataRow[] drResults = null;
            try
            {
                // Normal view reads the check state from the cache table. Conversation view asks
                // the conversation control for its selected mail IDs instead.
                if (!IsConversationViewAdded())
                {
                    ////get all selected rows for dataGridView
                    if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                    {
                        // true.ToString() yields "True", so the filter compares SELECT_ALL against
                        // that string. The matching rows are copied in the order the table returns
                        // them.
                        drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.SELECT_ALL, " = '", true.ToString(), "'"));
                        if (drResults != null && drResults.Length > 0)
                        {
                            foreach (DataRow resultRow in drResults)
                            {
                                arlSelectedRows.Add(resultRow);
                            }
                        }
                    }
                }
                else
                {
                    // Same lookup as GetSelectedRowsOfConversationView. Here, though, the list was
                    // created at the start, so a failure in GetAllSelectedItems returns an empty
                    // list instead of null.
                    hshcompleteMailIDs = m_objConversationView.GetAllSelectedItems();
                    arlSelectedRows = new ArrayList();

                    foreach (string strHashKey in hshcompleteMailIDs)
                    {
                        ////find corresponding dataRows and store in list
                        /////"strHashKey" contains the actual CompleteMailID.
                        try
                        {
                            if (dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                            {
                                drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, " = '", strHashKey, "'"));
                                if (drResults != null && drResults.Length > 0)
                                    arlSelectedRows.Add(drResults[0]);
                            }
                        }
                        catch (System.Exception exp)
                        {

                            m_objLogFile.LogError(CLASS_NAME, "GetSelectedRows[For Loop]", exp);
                        }

                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetSelectedRows", exp);
            }
            // Never returns null. On any failure the list holds whatever rows were gathered before
            // it.
            return arlSelectedRows;
        }
        /// <summary>
        /// Get the selected row.
        /// </summary>
        /// <returns>DataRows corresponding to the selected DataGridView row.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetCurrentlySelectedRow()
        {
            string strMethodName = "GetCurrentlySelectedRow";

            ArrayList arlSelectedRows = new ArrayList();

            DataRow[] drResults = null;
            try
            {
                // Returns at most one row, for the focused item rather than the checked ones.
                if (!IsConversationViewAdded())
                {
                    String GridView_MailID;
                    // With no selected grid row, SelectedRows[0] throws. The error is logged and
                    // an empty list is returned. An empty or null mail ID also yields an empty
                    // list.
                    GridView_MailID = System.Convert.ToString(dataGridView_MailItems.SelectedRows[0].Cells[Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID].Value);
                    if (!string.IsNullOrEmpty(GridView_MailID))
                    {
                        drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, " = '", GridView_MailID, "'"));
                        if (drResults != null && drResults.Length > 0)
                        {
                            arlSelectedRows.Add(drResults[0]);
                        }
                    }
                }
                else
                {
                    // The conversation view's current item is turned into the mail ID with
                    // ToString() and looked up in the cache table. A null item gives an empty
                    // list.
                    object selectedObject = m_objConversationView.GetCurrentlySelectedItem();
                    if (selectedObject != null)
                    {
                        drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, " = '", selectedObject.ToString(), "'"));
                        if (drResults != null && drResults.Length > 0)
                            arlSelectedRows.Add(drResults[0]);
                    }
                }
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exp);
            }
            // A null cache table makes Select throw. That failure is logged, and the list is
            // returned empty.
            return arlSelectedRows;
        }
        /// <summary>
        /// This function loads the required datatable into the conversation view instance
        /// </summary>
        /// <param name="p_objDT">DataTable holding the mails to show in the conversation view.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void LoadDatatable_ConvView(DataTable p_objDT)
        {
            try
            {
                // Exceptions from the conversation view are logged and not rethrown, so a caller
                // cannot tell whether the load succeeded.
                m_objConversationView.LoadConversationMails(p_objDT);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadDatatable_ConvView", ex);
            }
        }

        /// <summary>
        /// Returns the cache row for the conversation view's current item as a list of zero or one
        /// DataRow. The loop below runs at most once because the source list holds at most the one
        /// selected item.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ArrayList GetCurrentlySelectedRowOfConversationView()
        {
            ArrayList arlSelectedRows = new ArrayList();
            DataRow[] drResults = null;
            ArrayList hshcompleteMailIDs = null;
            try
            {
                // The list first holds the raw selected item. The DataRows are gathered into a
                // second list, hshcompleteMailIDs, and that second list is returned.
                object selectedITem = m_objConversationView.GetCurrentlySelectedItem();

                if (selectedITem != null)
                {
                    arlSelectedRows.Add(selectedITem);
                }

                hshcompleteMailIDs = new ArrayList();

                // The item is cast to string here. A non-string item throws outside the inner try,
                // is logged by the outer catch, and an empty list is returned.
                foreach (string strHashKey in arlSelectedRows)
                {
                    ////find corresponding dataRows and store in list
                    /////"strHashKey" contains the actual CompleteMailID.
                    try
                    {
                        // In the evidence list context the lookup is skipped, so the method always
                        // returns an empty list there even when an item is selected.
                        if (MailExaminer.Classes.MessageClass.m_strCurrentContext != "exNavigationPanel_EvidenceList" && dataGridView_MailItems.m_dtCacheSource != null && dataGridView_MailItems.m_dtCacheSource.Rows.Count > 0)
                        {
                            drResults = dataGridView_MailItems.m_dtCacheSource.Select(String.Concat(Mail_DataStore.MailsDTCols.COMPLETE_MAIL_ID, " = '", strHashKey, "'"));
                            if (drResults != null && drResults.Length > 0)
                                hshcompleteMailIDs.Add(drResults[0]);
                        }
                    }
                    catch (System.Exception exp)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetCurrentlySelectedRowOfConversationView[For Loop]", exp);
                    }
                }

            }
            catch (System.Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCurrentlySelectedRowOfConversationView", ex);
            }
            // Returns null only if GetCurrentlySelectedItem throws, because the result list is
            // created after that call.
            return hshcompleteMailIDs;
        }
        /// <summary>
        /// Event Listener for the DoWork event of the backgroundWorker_ExportMail.
        /// This event handler exports the single evidence item.
        /// </summary>
        /// <param name="sender">Object which triggered this event.</param>
        /// <param name="e">Infomation about the event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void backgroundWorker_ExportMail_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Runs on the worker thread. The manual reset event is reset before the export
                // starts, so anything waiting on it blocks until it is set again.
                m_objManresetEvt.Reset();
                // e.Argument must be an ExportArguments object. Any other type fails the cast, and
                // that failure is logged like an export error.
                ExportArguments objArguments = (ExportArguments)e.Argument;
                m_objBusinessLogic.ExportSingleEvidenceItem(objArguments);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "backgroundWorker_ExportMail_DoWork", ex);
            }
        }
        
        /// <summary>
        /// Event handler for DataBindingCompleted event of the DataGridView.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Information about the event.</param>
        /// <example> This event handler is called by the .NET framework, when the data binding is completed.
        /// This event handler will call the OnDataBindingComplete method to 
        /// get informed about the data binding completion.
        /// </example>
        /// <seealso cref="OnDataBindingComplete"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // OnDataBindingComplete runs only while m_bChecked is false. While it is true, binding
            // completions are ignored.
            if (m_bChecked == false)
            {
                OnDataBindingComplete();
            }
        }

        /// <summary>
        /// Event Handler for the RowsRemoved event of the dataGridView_MailItems
        /// </summary>
        /// <param name="sender">Object which triggered this event.</param>
        /// <param name="e">Infomation about the event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_RowsRemoved(object sender, DataGridViewRowsRemovedEventArgs e)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DataGridViewRowRemoved(dataGridView_MailItems_RowsRemoved), new object[] { sender, e });
                }
                else
                {
                    // The header checkbox is cleared and disabled only when the last row of a
                    // non-virtual grid is removed. In virtual mode this handler never changes the
                    // header.
                    if ((dataGridView_MailItems.VirtualMode == false) && dataGridView_MailItems.Rows.Count == 0)
                    {
                        ckBox.Checked = false;
                        DisableHeaderCheckBox();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_MailItems_RowsRemoved", ex);
            }
        }

        /// <summary>
        /// Event handler to set the focus on the DataGridView when the mouse enters a cell.
        /// </summary>
        /// <param name="sender">Object which raised this event.</param>
        /// <param name="e">Information about the event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_CellMouseEnter_1(object sender, DataGridViewCellEventArgs e)
        {
            string strMethodName = "dataGridView_MailItems_CellMouseEnter_1";
            try
            {
                // Moving the mouse over any cell gives the grid keyboard focus, so key presses
                // such as those handled by dataGridView_MailItems_KeyUp reach the grid without a
                // click first.
                dataGridView_MailItems.Focus();
            }
            catch (System.Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, strMethodName, exp);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void conversationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both menu items hand the view choice to SwitchView, which does the actual switching.
            SwitchView(View.ConversationView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void normalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SwitchView(View.NormalView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableConversationOption(bool Enable)
        {
            try
            {
                // Both enable/disable helpers replay themselves on the UI thread through the
                // shared EnableOrDisableSwitchView delegate type before changing the menu item.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableConversationOption), new object[] { Enable });
                }
                else
                {
                    conversationToolStripMenuItem.Enabled = Enable;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableConversationOption", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableOrDisableNormalOption(bool Enable)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableSwitchView(EnableOrDisableNormalOption), new object[] { Enable });
                }
                else
                {
                    normalToolStripMenuItem.Enabled = Enable;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableNormalOption", ex);
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // After any key is released with a row selected, the first selected row is fed to
                // the CellClick handler. Keyboard navigation therefore gets the same handling as a
                // mouse click on that row.
                if (dataGridView_MailItems.SelectedRows != null && dataGridView_MailItems.SelectedRows.Count > 0)
                {
                    int RowIndex = dataGridView_MailItems.SelectedRows[0].Index;
                    // The simulated click always uses column index 2, whatever cell actually has
                    // focus.
                    int ColumnIndex = 2;

                    DataGridViewCellEventArgs e1 = new DataGridViewCellEventArgs(ColumnIndex, RowIndex);
                    dataGridView_MailItems_CellClick(dataGridView_MailItems, e1);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "dataGridView_MailItems_KeyUp", ex);
            }
        }

        /// <summary>
        /// When a DataGridView has a DataError handler, it does not show its default error dialog.
        /// This empty body therefore ignores data errors silently.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void dataGridView_MailItems_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }
        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MailsList()
        {
            // The static constructor runs once, before the type is first used, so every MailsList
            // instance shares this one logger.
            m_objLogFile = new Logger.ExceptionLogger("");
        }

#endregion

        #region Delegates

        /// <summary>
        /// These delegate types let methods pass themselves to Control.Invoke to be replayed on the
        /// UI thread. Each signature must match its target method exactly, or the Invoke call
        /// fails.
        /// </summary>
        private delegate void AddColumnsToGrid(DataTable p_dt);
        private delegate void AddControlToSplitterDelegate(SplitContainer p_objSplitContainer, Control p_objControl, int PanelIndex);
        internal delegate void AddCurrentItemToEvidenceListDelegate();
        private delegate bool AddRowsToDTDelegate(DataTable dataTable, int AttachmentCount, object Tag, bool Checked, string Subject, string SenderEmailAddress, string To, string SentOn, string ReceivedDateTime, string Size, string CompleteMailID);
        internal delegate void AddSelectedItemsToEvidenceListDelegate();
        private delegate void ChangeFolderText(string FolderText);
        private delegate void ClearControlsPlacedOnTabPage(int index);
        private delegate bool ClearDataGridViewRow_delegate();
        private delegate void ClearDataOfAllControls();
        private delegate void ClearRows();
        private delegate void ClearRowsOfDataGrid();
        private delegate void CloseProgressFormDelegate(ref MailExaminer.Forms.Progress p_progress);
        /// <summary>
        /// Used by dataGridView_MailItems_RowsAdded and dataGridView_MailItems_RowsRemoved to
        /// re-enter themselves on the UI thread with the original sender and event arguments.
        /// </summary>
        private delegate void DataGridViewRowAdded(object sender, DataGridViewRowsAddedEventArgs e);
        private delegate void DataGridViewRowRemoved(object sender, DataGridViewRowsRemovedEventArgs e);
        internal delegate void DecrementEvidenceTreeNodeCountDelegate(string ReaderID, MailExaminer.Classes.MessageClass.EvidenceType p_EvidenceType);
        internal delegate void EnableAddToEvidenceListDelegate();
        internal delegate void EnableDisableAddFileNExportButton(bool p_bIsEnable);
        internal delegate void EnableDisableEvidenceTreeView(TreeView p_objTreeVIew, bool p_bIsEnable);
        internal delegate void EnableDisable_ExportButton(bool p_bIsEnable);
        private delegate void EnableOrDisableControl();
        internal delegate void EnableOrDisablePrevilegeOptionDelegate(bool Enable);
        /// <summary>
        /// Shared by EnableOrDisableConversationOption and EnableOrDisableNormalOption, since both
        /// take a single bool.
        /// </summary>
        private delegate void EnableOrDisableSwitchView(bool Enable);
        internal delegate void ExportCheckedItems();
        private delegate void ExportComplete(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo);
        private delegate void ExportStatus(TORTEZA.MailExaminerCommon.WriterExportInfo p_objWriterExpInfo);
        public delegate Dictionary<string, string> GetColumnNamesAndDisplayNamesDelegate();
        public delegate List<string> GetColumnsToHideDelegate();
        public delegate List<string> GetGroupByColumnsDelegate();
        internal delegate ConversationView.HeaderCheckBoxDetails GetHeaderCheckBoxDetailsDelegate();
        public delegate Dictionary<string, Image> GetHeaderColumImagesDelegate();
        internal delegate Image GetImageDelegate(MailExaminer.Classes.ContextMenuClass.RequiredImage objImageRequired);
        public delegate int GetNumberOfRecordsToShowDeleagte();
        public delegate string GetSelectColumnNameDelegate();
        internal delegate DataTable GetSelectedNodesDT(string CurrentContext);
        internal delegate TreeNode GetSelectedTreeNodeDelegate();
        public delegate List<string> GetSortByColumnDelegate();
        public delegate string GetTagColumnNameDelegate();
        private delegate int GetTotalRowsCountDelegate();
        internal delegate void HeaderCheckBoxCheckedDelegate();
        internal delegate void HeaderCheckBoxUncheckedDelegate();
        internal delegate bool IsEvidenceView();
        internal delegate bool IsFolderInProcessingModeDelegate(string UniqueFolderID);
        private delegate void LoadDupControl(bool f_bVal);
        internal delegate void MarkAsPrivilage();
        internal delegate void NoParamDelegate();
        private delegate void OnDataBindingCompleted(DataGridView p_DataGridView);
        private delegate void OnMarkAsPrivilegeMails(string f_strMailID, bool IsMark);
        private delegate void OnMarkAsPrivilegeMailsBulk(string[] f_strMailID, bool IsMark);
        private delegate void RefreshDataGridView();
        internal delegate void RemoveEvidence(string completeMailID, MailExaminer.Classes.MessageClass.EvidenceType EvedType);
        internal delegate void RemoveMarkAsPrivilage();
        private delegate bool RemoveRowFromDataGridDelegate(int Index);
        private delegate bool RemoveRowFromDataGridViewDelegate(DataGridViewRow row);
        private delegate void SelectedTabChanged(object sender, EventArgs e);
        public delegate void ShowContextMenuDelegate(bool ConversationViewActive, object TagValue, ref DataGridViewRow f_objSelectedRow, out bool Terminate);
        private delegate void ShowProgressDialogDelegate(MailExaminer.Forms.Progress p_Progress);
        private delegate void SortRowsDeleagte(DataGridViewColumn p_col);
        internal delegate void UnCheckTreeNodeDelegate();
        private delegate void UpdateAttachmentCategoryCount(TreeNode p_objTreeNode, string p_NewText);
        private delegate void UpdateDataGridView();
        private delegate DialogResult UtilShowPopup(string p_strMessage, SysFramework.Tools.Choice p_objChoice, SysFramework.Tools.IconType p_objIcon);
        internal delegate void ViewSwitchedDelegate(View p_View);
        internal delegate void dDisableItemsDataGrid(ref SysFramework.Tools.SysDataGridView.SysPropertyGridView p_objSysDataGrid);
        internal delegate void dEnableItemsDataGrid(ref SysFramework.Tools.SysDataGridView.SysPropertyGridView p_objSysDataGrid);
        internal delegate void dSetContexForPreviwing();
        private delegate void delCheckCkBox();
        /// <summary>
        /// The parameterless checkbox delegates. delUnCheckTopCkBox and delUnChkOnlyCkBox are the
        /// ones UnCheckTopCkBox and UncheckOnlyCkBox use to call themselves back on the UI thread.
        /// </summary>
        private delegate void delCheckTopCkBox();
        private delegate void delChkOnlyCkBox();
        private delegate void delUnCheckCkBox();
        private delegate void delUnCheckTopCkBox();
        private delegate void delUnChkOnlyCkBox();

        #endregion
    }
}

/*
 * Drives the main form's navigation pane and tool strip state. Selecting a node in the attachments
 * tree rebuilds the attachments grid, using a lookup chosen from the node's NodeDetails tag.
 * Clicking a navigation panel swaps the right-hand pane to the matching user control, creating it
 * on first use and syncing its font, language and header checkbox. Helper methods enable or
 * disable tool strip buttons and menus around long operations, marshaling to the UI thread through
 * Invoke when called from a worker thread. State is shared through MessageClass static fields and
 * form fields, so m_objAttachmentList must exist before a tree selection arrives, because the
 * handler uses it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.ServiceModel;
using System.ServiceProcess;
using System.Xml.Serialization;
using System.Threading;
using System.Runtime.CompilerServices;
using SysLicensGeneration;
using SysFramework.Tools.SysForm;
using DevComponents.DotNetBar;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Linq;
using MailExaminer.Classes;
using System.Diagnostics.Contracts;
using SysFramework.Tools.SysTreeView;
using TORTEZA.MailExaminerCommon;

namespace MailExaminer.Forms
{
    public partial class OutlookView : SysFramework.Tools.SysForm.SysForm
    {

       
        #region Private Methods



        /// <summary>
        /// Rebuilds the attachments grid for one tree node. The NodeDetails tag picks one of four
        /// lookups: the case root (nothing), a "global" string (all source files), the file-name
        /// marker (one file or all files), or a CategoryDetails (one category, in one file or in
        /// all files). Every path first empties the grid, then binds the new table, then sets the
        /// header checkbox and preview from the rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void _treeView_Attachments_AfterSelect(System.Windows.Forms.TreeNode f_objNode)
        {
            try
            {
                // The selection kept for the previous node is emptied before anything new is
                // bound. The null check allows for the list never having been created.
                if (m_objBusinessLogic.m_arrLstSelectedAttachmentItems != null)
                {
                    m_objBusinessLogic.m_arrLstSelectedAttachmentItems.Clear();
                }
                // The loading indicators go up before the grid is cleared and the lookup runs.
                // Each normal exit below takes them down again.
                m_objBusinessLogic_EnableLoadingToolStrip();
                m_objBusinessLogic.ShowToolStripProgressOnStatucStrip();
                // DoEvents lets the progress indicators paint before the lookup below blocks the
                // UI thread.
                System.Windows.Forms.Application.DoEvents();
                // The grid is emptied in four steps (header checkbox, rows, detail panes, row
                // checks). An early return or an exception therefore never leaves rows from the
                // previously selected node on screen.
                m_objAttachmentList.DisableHeaderCheckBox();
                m_objAttachmentList.ClearGridViewRows();
                m_objAttachmentList.ClearAllControlsData();
                m_objAttachmentList.UnCheckAllDataGridViewRows();

                // The cast assumes any tagged node carries a NodeDetails. A null f_objNode or a
                // tag of another type throws straight into the catch.
                MailExaminer.Classes.BusinessLogic.NodeDetails mainNodeObj = (MailExaminer.Classes.BusinessLogic.NodeDetails)f_objNode.Tag;
                // The case root node and untagged nodes have no attachments of their own. The grid
                // was already cleared above, so the method just takes down the loading indicators
                // and returns.
                if (mainNodeObj == null || mainNodeObj.Tag == null || mainNodeObj.Tag.ToString() == m_objBusinessLogic.CaseNode)
                {
                    m_objAttachmentList.ClearAllControlsData();
                    m_objBusinessLogic.HideToolStripProgressOnStatucStrip();
                    m_objBusinessLogic_DisableLoadingToolStrip();
                    return;
                }
                else if (mainNodeObj.Tag.GetType() == typeof(string))
                {
                    // A plain "global" string tag lists attachments from every source file shown
                    // in the tree. It passes an empty MD5 and no category filter, and the last
                    // argument switches to the multi-file lookup.
                    if (mainNodeObj.Tag.ToString() == "global")
                    {
                        DataTable dtAttachments = m_objBusinessLogic.GetAttachmentOfGivenExtension(string.Empty, null, m_SourceFilesInTreeView, true);
                        // The table is passed by ref, so the call may hand back a different table.
                        // The null and row checks below test whatever comes back.
                        m_objBusinessLogic.FillAttachmentDTWithCategoryIcon(ref dtAttachments);
                        m_objAttachmentList.BindDataTableToDataGridView(dtAttachments);
                        // The binding-complete handler is called directly right after the bind, so
                        // its work runs before the header checkbox is set.
                        m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
                        if (dtAttachments != null && dtAttachments.Rows.Count > 0)
                        {
                            m_objAttachmentList.EnableHeaderCheckBox();
                            // The header checkbox is shown as checked only when every row is
                            // already checked. For example, 5 checked rows out of 5 ticks it,
                            // while 4 out of 5 leaves it as it was.
                            int count = GetCheckedRowsCountForAttachment(dtAttachments);
                            if (count == dtAttachments.Rows.Count)
                            {
                                m_objAttachmentList.CheckOnlyCkBox();
                            }
                            // Selecting the first row fills the preview panes, so they match the
                            // freshly bound grid.
                            m_objAttachmentList.CallDataGridViewCellClickFor1stRow();
                        }
                        else
                        {
                            m_objAttachmentList.UncheckOnlyCkBox();
                            m_objAttachmentList.DisableHeaderCheckBox();
                        }
                        // Unlike the other exits, this "global" branch leaves the status strip
                        // progress shown. Only the loading tool strip is disabled.
                        m_objBusinessLogic_DisableLoadingToolStrip();
                        return;
                    }
                }
                if (f_objNode.Tag != null)
                {
                    // This reads the same NodeDetails again. The early return above has already
                    // ensured that it and its Tag are set.
                    MailExaminer.Classes.BusinessLogic.NodeDetails objNodeTag = (MailExaminer.Classes.BusinessLogic.NodeDetails)f_objNode.Tag;
                    if (objNodeTag.Tag != null)
                    {
                        Type tagType = objNodeTag.Tag.GetType();

                        if (tagType == typeof(String))
                        {
                            // A node tagged with the file-name marker lists all attachments of one
                            // source file, with no category filter.
                            if (Convert.ToString(objNodeTag.Tag) == m_objBusinessLogic.FileNameNode)
                            {

                                DataTable dtAttachments = null;
                                // FileMD5 is read without a null check. A node with a null FileMD5
                                // throws here, and the catch leaves the loading tool strip
                                // enabled, because only the progress bar is hidden there.
                                if (objNodeTag.FileMD5.Equals("global"))
                                {
                                   dtAttachments = m_objBusinessLogic.GetAttachmentOfGivenExtension("", null, m_SourceFilesInTreeView, true);
                                }
                                else
                                {
                                    // A real MD5 limits the lookup to that one file: no
                                    // source-file list is passed and the multi-file switch is off.
                                    dtAttachments = m_objBusinessLogic.GetAttachmentOfGivenExtension(objNodeTag.FileMD5, null, null, false);
                                }
                                m_objBusinessLogic.FillAttachmentDTWithCategoryIcon(ref dtAttachments);
                                m_objAttachmentList.BindDataTableToDataGridView(dtAttachments);
                                m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
                                // An empty or null result unchecks and disables the header
                                // checkbox, so a file with no attachments offers nothing to
                                // select.
                                if (dtAttachments != null && dtAttachments.Rows.Count > 0)
                                {
                                    m_objAttachmentList.EnableHeaderCheckBox();
                                    int count = GetCheckedRowsCountForAttachment(dtAttachments);
                                    if (count == dtAttachments.Rows.Count)
                                    {
                                        m_objAttachmentList.CheckOnlyCkBox();
                                    }
                                    m_objAttachmentList.CallDataGridViewCellClickFor1stRow();
                                }
                                else
                                {
                                    m_objAttachmentList.UncheckOnlyCkBox();
                                    m_objAttachmentList.DisableHeaderCheckBox();
                                }
                                m_objBusinessLogic.HideToolStripProgressOnStatucStrip();
                                m_objBusinessLogic_DisableLoadingToolStrip();
                                return;
                            }
                        }

                        // Any tag that is not the file-name string is cast to CategoryDetails
                        // here. A string tag other than the case, "global" or file-name markers
                        // reaches this cast and throws, and the catch below only logs it.
                        MailExaminer.Classes.BusinessLogic.CategoryDetails objCatTagDetails = (MailExaminer.Classes.BusinessLogic.CategoryDetails)objNodeTag.Tag;
                        DataTable objDtAttachments = null;
                        if (objNodeTag.FileMD5.Equals("global"))
                        {
                            List<string> lstSubCatNames = new List<string>();
                            // A subcategory node filters on its own name. A parent category
                            // expands to its subcategories, and falls back to its own name when it
                            // has none. An empty list would otherwise filter out every row.
                            if (!string.IsNullOrEmpty(objCatTagDetails.ParentCategoryName))
                            {
                                lstSubCatNames.Add(objCatTagDetails.Name);
                            }
                            else
                            {
                                // For example, a parent category with subcategories A and B
                                // searches for [A, B]. A parent with no subcategories searches
                                // only for its own name. A subcategory node skips this call and
                                // searches only for its own name.
                                lstSubCatNames = m_objBusinessLogic.GetSubCategoriesFromParentCategory(objCatTagDetails.Name);

                                if (lstSubCatNames == null || lstSubCatNames.Count == 0)
                                {
                                    lstSubCatNames = new List<string>();
                                    lstSubCatNames.Add(objCatTagDetails.Name);
                                }
                            }
                            // "global" on a category node searches the category across all source
                            // files in the tree instead of the one file with this MD5.
                            objDtAttachments = m_objBusinessLogic.GetAttachmentOfGivenExtension("", lstSubCatNames, m_SourceFilesInTreeView, true);
                        }
                        else
                        {
                            // The same subcategory expansion as the "global" branch, repeated for
                            // the single-file lookup.
                            List<string> lstSubCatNames = new List<string>();
                            if (!string.IsNullOrEmpty(objCatTagDetails.ParentCategoryName))
                            {
                                lstSubCatNames.Add(objCatTagDetails.Name);
                            }
                            else
                            {
                                lstSubCatNames = m_objBusinessLogic.GetSubCategoriesFromParentCategory(objCatTagDetails.Name);

                                if (lstSubCatNames == null || lstSubCatNames.Count == 0)
                                {
                                    lstSubCatNames = new List<string>();
                                    lstSubCatNames.Add(objCatTagDetails.Name);
                                }
                        
                            }
                            // The single-file category lookup uses the node's MD5 and the expanded
                            // names, with no source-file list and the multi-file switch off.
                            objDtAttachments = m_objBusinessLogic.GetAttachmentOfGivenExtension(objNodeTag.FileMD5, lstSubCatNames, null, false);
                        }
                        // FillAttachmentDTWithCategoryIcon is called before the null check that
                        // follows, so a null table from the lookup goes in by reference. The catch
                        // below would hide any failure, and then only the progress bar is hidden.
                        m_objBusinessLogic.FillAttachmentDTWithCategoryIcon(ref objDtAttachments);
                        // Select builds a filtered row array that is not kept, so the grid is
                        // bound to every row of the table, checked or not.
                        objDtAttachments.Select(MailExaminer.Classes.Mail_DataStore.AttachmentsDTCols.SELECT_ALL + @"= true");
                        m_objAttachmentList.BindDataTableToDataGridView(objDtAttachments);
                        m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
                        // The header checkbox follows the same rule as the other branches. For
                        // example, 3 checked rows out of 3 tick it, and 0 rows disable it.
                        if (objDtAttachments != null && objDtAttachments.Rows.Count > 0)
                        {
                            m_objAttachmentList.EnableHeaderCheckBox();
                            int count = GetCheckedRowsCountForAttachment(objDtAttachments);
                            if (count == objDtAttachments.Rows.Count)
                            {
                                m_objAttachmentList.CheckOnlyCkBox();
                            }
                            m_objAttachmentList.CallDataGridViewCellClickFor1stRow();
                        }
                        else
                        {
                            m_objAttachmentList.UncheckOnlyCkBox();
                            m_objAttachmentList.DisableHeaderCheckBox();
                        }              
                        
                    }
                    else
                    {
                        // Only the detail panes are cleared here. The rows were already removed at
                        // the start.
                        m_objAttachmentList.ClearAllControlsData();
                    }
                }
                else
                {
                    m_objAttachmentList.ClearAllControlsData();
                }
                // The shared exit for the category path and the fallback branches takes down both
                // indicators.
                m_objBusinessLogic.HideToolStripProgressOnStatucStrip();
                m_objBusinessLogic_DisableLoadingToolStrip();

            }
            catch (Exception ex)
            {                
                // Only the progress bar is hidden on failure. The loading tool strip keeps
                // whatever state it had when the error was thrown.
                m_objBusinessLogic.HideToolStripProgressOnStatucStrip();
                // The error is logged under the form's class name and this method's name. The grid
                // is left in its cleared state.
                m_objLogFile.LogError(CLASS_NAME, "_treeView_Attachments_AfterSelect", ex);
            }
        }

        #region ToolStrip Controls Methods

        /// <summary>
        /// Disable ToolStrip Control
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void DisableToolStripControl()
        {
            // Locks the main commands (add file, export, activation and the whole menu strip)
            // during a long operation. EnableToolStripControl reverses it.
            try
            {
                // From a worker thread the method re-invokes itself on the UI thread through the
                // DisableToolStipControls delegate. Invoke blocks until that call finishes, so
                // only the UI thread reaches the else branch.
                if (this.InvokeRequired)
                {
                    this.Invoke(new DisableToolStipControls(DisableToolStripControl));
                }
                else
                {
                    this.toolStripButton_AddFile.Enabled = false;
                    this.toolStripBtn_Export.Enabled = false;
                    this.toolStripButtonActivate.Enabled = false;
                    this.activateProductToolStripMenuItem1.Enabled = false;
                    // Disabling menuStrip1 disables every menu in it, including items not listed
                    // here.
                    this.menuStrip1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableToolStripControl", ex);
            }
        }

        /// <summary>
        /// Enable Toolstrip control
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void EnableToolStripControl()
        {
            try
            {
                // The same self-marshaling pattern, through the EnableToolStripControls delegate.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableToolStripControls(EnableToolStripControl));
                }
                else
                {
                    this.toolStripButton_AddFile.Enabled = true;
                    this.toolStripBtn_Export.Enabled = true;
                    // IsFullVersion returns false on any license error, so a failed license query
                    // takes the else branch and shows the activation and buy items.
                    if (IsFullVersion())
                    {
                        this.activateProductToolStripMenuItem1.Visible = false;
                        this.toolStripButtonActivate.Visible = false;
                        this.activateProductToolStripMenuItem1.Visible = false;
                        this.tlSrpMenuItmBuy.Visible = false;
                        this.tlStpBtnBuy.Visible = false;
                        this.tssBuy.Visible = false;
                    }
                    else
                    {
                        // The else branch sets only Enabled on the activation items, never
                        // Visible. Items hidden by an earlier pass through the full-version branch
                        // therefore stay hidden.
                        this.toolStripButtonActivate.Enabled = true;
                        this.activateProductToolStripMenuItem1.Enabled = true;
                        this.tlSrpMenuItmBuy.Visible = true;
                        this.tlStpBtnBuy.Visible = true;
                        this.tssBuy.Visible = true;
                    }
                    this.menuStrip1.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableToolStripControl", ex);
            }
        }

        /// <summary>
        /// Enable Toolstrip control After deserialization
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void EnableToolStripControlsAfterDeserializaton()
        {
            // Counterpart of DisableToolStripControlsWhileDeserialization. It re-enables the
            // common commands, and re-enables the evidence, privilege and log report buttons only
            // when the matching Features view is on.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableToolStripControls(EnableToolStripControlsAfterDeserializaton));
                }
                else
                {
                    this.toolStripButton_AddFile.Enabled = true;
                    this.toolStripBtn_Export.Enabled = true;
                    // When a Features flag is off, its buttons keep the disabled state set by
                    // DisableToolStripControlsWhileDeserialization.
                    if (Features.IsBookmarksView)
                    {
                        this.toolStripButton_AddToEvidenceList.Enabled = true;
                    }
                    
                    if (Features.IsPrivilagesView)
                    {
                        this.toolStripButton_Privilege.Enabled = true;
                        this.toolStripButton_RemovePrivilege.Enabled = true;
                    }

                    if (Features.IsLogsView)
                    {
                        this.toolStripButton_LogReport.Enabled = true;
                    }
                    // Unlike EnableToolStripControl, this also hides toolSeparator_Activate. In
                    // the non-full branch it leaves the buy items' visibility unchanged.
                    if (IsFullVersion())
                    {
                        this.toolStripButtonActivate.Visible = false;
                        this.toolSeparator_Activate.Visible = false;
                        this.activateProductToolStripMenuItem1.Visible = false;
                        this.tlSrpMenuItmBuy.Visible = false;
                        this.tlStpBtnBuy.Visible = false;
                        this.tssBuy.Visible = false;
                    }
                    else
                    {
                        this.toolStripButtonActivate.Enabled = true;
                        this.activateProductToolStripMenuItem1.Enabled = true;
                    }
                    this.menuStrip1.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableToolStripControlsAfterDeserializaton", ex);
            }
        }

        /// <summary>
        /// Checks the version of the application
        /// </summary>
        /// <returns>Returns true if full version else false</returns>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private bool IsFullVersion()
        {
            // Starts as false, so an exception from the license query makes the method report a
            // non-full version.
            bool isFullVersion = false;
            try
            {
                LicenseStatus licStatus = SysLicenseUtil.GetLicenseStatus();
                // Only LicenseStatus.Active counts as full. Every other status value returns
                // false.
                if (licStatus == LicenseStatus.Active)
                {
                    isFullVersion = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsFullVersion", ex);
            }

            return isFullVersion;
        }

        /// <summary>
        /// Disable ToolStrip Control While Deserialization
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void DisableToolStripControlsWhileDeserialization()
        {
            // Disables a wider set than DisableToolStripControl: it adds the evidence, privilege,
            // remove-privilege and log report buttons. EnableToolStripControlsAfterDeserializaton
            // is the matching enable.
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new DisableToolStipControls(DisableToolStripControlsWhileDeserialization));
                }
                else
                {
                    this.toolStripButton_AddFile.Enabled = false;
                    this.toolStripBtn_Export.Enabled = false;
                    this.toolStripButton_AddToEvidenceList.Enabled = false;
                    this.toolStripButtonActivate.Enabled = false;
                    this.toolStripButton_Privilege.Enabled = false;
                    this.toolStripButton_RemovePrivilege.Enabled = false;
                    this.toolStripButton_LogReport.Enabled = false;
                    this.menuStrip1.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableToolStripControlsWhileDeserialization", ex);
            }
        }

        /// <summary>
        /// select treenode
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SelectTreeNode(System.Windows.Forms.TreeView p_treeView, System.Windows.Forms.TreeNode p_treeNode)
        {
            try
            {
                // There is no InvokeRequired check here, so callers must already be on the tree's
                // thread. Setting SelectedNode raises the tree's selection events.
                p_treeView.SelectedNode = p_treeNode;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SelectTreeNode", ex);
            }
        }

        /// <summary>
        /// Enable or disable toolStripButton
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void EnableOrDisableToolSrtipButton(System.Windows.Forms.ToolStripButton toolStripBtn, bool Enabled)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // The arguments are packed into an object array for Invoke. Their order must
                    // match the EnableOrDisableToolStripButton delegate's parameters.
                    this.Invoke(new EnableOrDisableToolStripButton(EnableOrDisableToolSrtipButton), new object[] { toolStripBtn, Enabled });
                }
                else
                {
                    toolStripBtn.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableToolSrtipButton", ex);

            }
        }

        /// <summary>
        /// Remove node from treeview
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void RemoveNodeFromTreeView(System.Windows.Forms.TreeView p_TreeView, System.Windows.Forms.TreeNode p_TreeNodeToRemove)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new RemoveTreeNodeDelegate(RemoveNodeFromTreeView), new object[] { p_TreeView, p_TreeNodeToRemove });
                }
                else if (p_TreeView != null && p_TreeView.Nodes.Count > 0 && p_TreeNodeToRemove != null)
                {
                    p_TreeView.Nodes.Remove(p_TreeNodeToRemove);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveNodeFromTreeView", ex);

            }
        }

        #region KeywordsMethods

        /// <summary>
        /// Enable or Disable Statusbar Control
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void EnableOrDisableStatusBarControl(System.Windows.Forms.ProgressBar toolStripProgressBar_Scan, System.Windows.Forms.Label toolStripStatus_Scan,
            bool p_Enabled)
        {
            // This runs without an InvokeRequired check, so it must be called on the UI thread.
            try
            {
                toolStripProgressBar_Scan.Visible = p_Enabled;
                toolStripStatus_Scan.Visible = p_Enabled;
                // The bar is reset to Minimum whether it is being shown or hidden, so a bar shown
                // again starts empty. DoEvents then repaints at once.
                toolStripProgressBar_Scan.Value = toolStripProgressBar_Scan.Minimum;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableStatusBarControl", ex);
            }
        }

        /// <summary>
        /// Set Label
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SetScanLabel(ToolStripStatusLabel p_objStatusLabel, string p_text)
        {
            try
            {
                // The label is made visible whatever the text is, so an empty string still shows
                // an empty label.
                p_objStatusLabel.Visible = true;
                p_objStatusLabel.Text = p_text;
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetScanLabel", ex);
            }
        }
        #endregion
        #endregion

        #region Control Events

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void exNavigationBar_Click(object sender, EventArgs e)
        {
            try
            {
                
                //To enable/disable current tool trip item that is clicked on.
                this.EnableOrDisableNavigationBar(exNavigationBar, false);
                // The framer registration check runs on every click, before the same-panel test. A
                // repeated click on the current panel still performs it.
                m_objBusinessLogic.RegisterDsoFramerDllIfNotRegistered();
                
                // Clicking the panel that is already current does nothing, so the view and its
                // state are not rebuilt.
                if (!string.IsNullOrEmpty(MessageClass.m_strCurrentContext) && MessageClass.m_strCurrentContext.Equals(exNavigationBar.SelectedPanel.Name))
                    return;

                // The new context is stored before the pane is rebuilt. The test above compares
                // against it on the next click, even if building this view throws.
                MessageClass.m_strCurrentContext = exNavigationBar.SelectedPanel.Name;
                // The pane is cleared before the context check can pass, so each case must add its
                // control back, or the pane stays empty.
                splitContainer1.Panel2.Controls.Clear();

                // The switch matches panel names exactly. A panel whose name matches no case
                // leaves the pane empty.
                switch (exNavigationBar.SelectedPanel.Name)
                {
                    case "exNavigationPanel_Mails":
                        // Resetting the last selected row and conversation stops the mail list
                        // from restoring a selection left over from another view.
                        MessageClass.LastMailListDGVRowIndexSelected = -1;
                        MessageClass.LastConversationRowTagSelected = null;
                        // Privilege commands apply only in the flat mail view. When the
                        // conversation view is shown they are disabled.
                        if (m_objMailsList != null)
                        {
                            // These privilege and checkbox steps run only when the mail list
                            // already exists. On the first visit they are skipped, because the
                            // list is created further down.
                            if (!m_objMailsList.IsConversationViewAdded())
                            {
                                Enable_Disable_PrilivegeToolStrip(true);
                            }
                            else
                            {
                                Enable_Disable_PrilivegeToolStrip(false);
                            }
                            this.m_objMailsList.EnableOrDisableSwitchViewOption(true);
                        }

                        if (m_objMailsList != null)
                        {
                            // Each view restores its header checkbox from its own MessageClass
                            // flag (mail, evidence or attachments), so the checkbox state survives
                            // switching views.
                            if (MessageClass.MailNaviBarTopChkBoxChecked)
                            {
                                m_objMailsList.CheckCKBox();
                            }
                            else
                            {
                                m_objMailsList.UnCheckCKBox();
                            }
                        }
                        // While an add-to-evidence operation is in progress, the button keeps its
                        // current state instead of being enabled.
                        if (!MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            EnableAddToEvidence();
                        }
                        if (m_objMailsList == null)
                        {
                            m_objMailsList = new MailExaminer.UserControls.MailsList(m_objBusinessLogic, m_font, m_objSYSLocal, false);
                            // Event handlers are registered only when the list is created, so
                            // repeated visits never wire them twice.
                            registerMailListEvents();
                        }
                        m_objMailsList.initLocalizationStrings();
                        if (MessageClass.m_font != null)
                        {
                            // The font is applied only when MessageClass.m_font is set. Otherwise
                            // the controls keep their current font.
                            m_objBusinessLogic.SetFont(MessageClass.m_font, m_objMailsList.Controls);
                            if (m_objMailsList != null)
                            {
                                m_objMailsList.SetDefaultFontOfSelectedFolder();
                            }

                        }
                        m_objMailsList.Dock = DockStyle.Fill;
                        splitContainer1.Panel2.Controls.Add(m_objMailsList);
                        // After the list is back in the pane, its grid is re-bound and refreshed
                        // so it shows current data.
                        m_objMailsList.OnDataBindingComplete();
                        m_objMailsList.m_objBusibessLogic_UpdateGridView();
                        break;

                    case "exNavigationPanel_EvidenceList":
                        MessageClass.LastMailListDGVRowIndexSelected = -1;
                        MessageClass.LastConversationRowTagSelected = null;
                        // After this block m_objEvidenceList is never null, which is why the lines
                        // below use it without further checks.
                        if (m_objEvidenceList == null)
                        {
                            m_objEvidenceList = new MailExaminer.UserControls.EvidenceList(m_objBusinessLogic, m_font);
                            RegisterEvidenceEvents();
                        }
                        if (m_objEvidenceList != null && m_objEvidenceList.ObjMailList != null)
                        {
                            // This uses the evidence list's own mail list, which is present
                            // even if the Mails panel was never opened.
                            m_objEvidenceList.ObjMailList.EnableOrDisableSwitchViewOption(true);
                        }
                        // Privilege commands are always disabled in the evidence view.
                        Enable_Disable_PrilivegeToolStrip(false);

                        if (m_objEvidenceList != null)
                        {
                            if (MessageClass.EvidenceNaviBarTopChkBoxChecked)
                            {
                                m_objEvidenceList.CheckCkBox();
                            }
                            else
                            {
                                m_objEvidenceList.UncheckCkBox();
                            }
                        }
                        m_objEvidenceList.Dock = DockStyle.Fill;

                        if (trvEvidence != null)
                            trvEvidence.ExpandAll();

                        if (MessageClass.m_font != null)
                        {
                            m_objBusinessLogic.SetFont(MessageClass.m_font, m_objEvidenceList.Controls);
                        }

                        if (m_objEvidenceList != null)
                        {
                            m_objEvidenceList.initLocalizationStrings();
                        }
                        // The evidence view's inner mail and attachment lists get the same
                        // localization and binding refresh as the main views.
                        if (m_objEvidenceList.ObjMailList != null)
                        {
                            m_objEvidenceList.ObjMailList.initLocalizationStrings();
                            m_objEvidenceList.ObjMailList.OnDataBindingComplete();
                        }
                        if (m_objEvidenceList.ObjAttachList != null)
                        {
                            m_objEvidenceList.ObjAttachList.initLocalizationStrings();
                            m_objEvidenceList.ObjAttachList.dataGridView_Attachments_OnDataBindingComplete();
                            m_objEvidenceList.ObjAttachList.UpdateSysDataGridView();
                        }
                        // The evidence view always turns Add to Evidence off, whatever the state
                        // of IsAddToEvidenceisGoingOn.
                        DisableAddToEvidence();
                        splitContainer1.Panel2.Controls.Add(m_objEvidenceList);
                        // Bookmarks are refreshed on a separate STA thread, so the evidence view
                        // shows without waiting. STA is set because the refresh may touch
                        // COM-based UI components.
                        Thread refreshBookMarks = new Thread(RefreshBookMarks);
                        refreshBookMarks.SetApartmentState(ApartmentState.STA);
                        refreshBookMarks.Start();
                        break;
                    case "exNavigationPanel_Attachments":
                        // Node counts are refreshed on every visit, so the tree reflects files
                        // added while another view was shown.
                        this.UpdateCountOfAllAttachmentNodes();
                        // On the first visit the list is still null, so this sync is skipped. The
                        // new list is then created unchecked.
                        if (m_objAttachmentList != null)
                        {
                            if (MessageClass.AttachNaviBarTopChkBoxChecked)
                            {
                                m_objAttachmentList.CheckTopCkBox();
                            }
                            else
                            {
                                m_objAttachmentList.UnCheckTopCkBox();
                            }
                        }
                        // Privilege commands are disabled in the attachments view, as in the
                        // evidence view.
                        Enable_Disable_PrilivegeToolStrip(false);
                        if (!MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            EnableAddToEvidence();
                        }
                        // The attachments list and its event handlers are created once and reused
                        // on later visits. Handlers are wired only here, so a second visit never
                        // subscribes them twice.
                        if (m_objAttachmentList == null)
                        {
                            m_objAttachmentList = new MailExaminer.UserControls.AttachmentsList(m_objBusinessLogic, m_font, m_objSYSLocal, false);
                            m_objAttachmentList.AddColumnsToAttachmentListDataGrid();
                            m_objAttachmentList.e_ExportCheckedItems +=
                                new MailExaminer.UserControls.AttachmentsList.ExportCheckedItems(
                                    m_objAttachmentList_e_ExportCheckedItems);

                            m_objAttachmentList.AddSelectedItemsToEvidenceListEvent +=
                                new MailExaminer.UserControls.AttachmentsList.AddSelectedItemsToEvidenceListDelegate(
                                    m_objAttachmentList_AddSelectedItemsToEvidenceListEvent);

                            m_objAttachmentList.AddCurrentItemToEvidenceListEvent +=
                                new MailExaminer.UserControls.AttachmentsList.AddCurrentItemToEvidenceListDelegate(
                                    m_objAttachmentList_AddCurrentItemToEvidenceListEvent);

                            m_objAttachmentList.GetImageEvent +=
                                new MailExaminer.UserControls.AttachmentsList.GetImageDelegate(
                                    m_objBusinessLogic_GetImageEvent);

                            m_objAttachmentList.EnableAddToEvidenceListEvent +=
                                new MailExaminer.UserControls.AttachmentsList.EnableAddToEvidenceListDelegate(
                                    m_objAttachmentList_EnableAddToEvidenceListEvent);
                            m_objAttachmentList.GetSelectedAttachmentTreeNodeEvent +=
                                new MailExaminer.UserControls.AttachmentsList.GetSelectedAttachmentTreeNodeDelegate(
                                    m_objAttachmentList_GetSelectedAttachmentTreeNodeEvent);
                            // A new list starts unchecked with its header checkbox disabled. It
                            // stays that way until a tree node fills the grid.
                            m_objAttachmentList.UnCheckTopCkBox();
                            m_objAttachmentList.DisableHeaderCheckBox();
                        }
                        m_objAttachmentList.initLocalizationStrings();
                        m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();

                        if (MessageClass.m_font != null)
                        {
                            m_objBusinessLogic.SetFont(MessageClass.m_font, m_objAttachmentList.Controls);
                        }
                        if (m_objAttachmentList.Dock != DockStyle.Fill)
                        {
                            m_objAttachmentList.Dock = DockStyle.Fill;
                        }
                        // The binding-complete handler is called once before and once after the
                        // control is placed in the pane.
                        splitContainer1.Panel2.Controls.Add(m_objAttachmentList);

                        m_objAttachmentList.dataGridView_Attachments_OnDataBindingComplete();
                        break;

                    case "exNavigationPanel_Search":
                        
                        if (!MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            EnableAddToEvidence();
                        }

                        // Privilege commands are enabled for the search and keyword views.
                        Enable_Disable_PrilivegeToolStrip(true);
                        // The font is applied only to a control that already exists. One created
                        // below on the first visit gets no font until a later visit.
                        if (MessageClass.m_font != null && m_objSearchControl != null)
                        {
                            m_objBusinessLogic.SetFont(MessageClass.m_font, m_objSearchControl.Controls);
                        }

                        if (m_objSearchControl == null)
                        {
                            SearchUserControlDisplayOptions searchOptions = new SearchUserControlDisplayOptions();
                            searchOptions.btnRemoveDuplicates = MessageClass.ShowRemoveDuplicatesButton;
                            // The search control is created once with these display options and
                            // reused on every later visit.
                            m_objSearchControl = CreateSearchUserControlObject(null, true, "exNavigationPanel_Search", searchOptions);
                        }
                        // Search output goes under a folder named for the current day inside the
                        // destination path. Trailing backslashes are trimmed first, so exactly one
                        // separator is used.
                        m_objSearchControl.AppStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;

                        // For a destination of C:\Out\, AppStoragePath becomes C:\Out plus a
                        // backslash and the day folder. Saved search results go to C:\Out\ as
                        // given, untrimmed.
                        m_objSearchControl.SaveSearchResultsStoragePath = MessageClass.str_AppDestinationPath;

                        m_objSearchControl.initLocalizationStrings(MessageClass.str_SelectedLanguage, true);
                        m_objSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_SEARCH_CONTROL_CAPTION);
                        
                        m_objSearchControl.Dock = DockStyle.Fill;
                        splitContainer1.Panel2.Controls.Add(m_objSearchControl);
                        break;
                    case "exNavigationPanel_Contacts":
                       
                        if (!MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            EnableAddToEvidence();
                        }
                        // m_objContactList and m_SysJournalControlObj are used without null
                        // checks, so they must exist before these panels are chosen.
                        m_objContactList.ChangeLanguage(MessageClass.str_SelectedLanguage);
                        // Unlike the journal control, the contact list is added without setting
                        // its Dock here.
                        splitContainer1.Panel2.Controls.Add(m_objContactList);
                        break;
                    case "exNavigationPanel_Journal":
                       
                        if (!MessageClass.IsAddToEvidenceisGoingOn)
                        {
                            EnableAddToEvidence();
                        }
                        if (m_SysJournalControlObj.Dock != DockStyle.Fill)
                        {
                            m_SysJournalControlObj.Dock = DockStyle.Fill;
                        }
                        m_SysJournalControlObj.ChangeLanguage(MessageClass.str_SelectedLanguage);
                        splitContainer1.Panel2.Controls.Add(m_SysJournalControlObj);
                        break;

                    case "exNavigationPanel_Keyword":
                        // All of the keyword view's setup happens in KeywordTabClicked.
                        Enable_Disable_PrilivegeToolStrip(true);
                        KeywordTabClicked();
                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "exNavigationBar_Click", ex);
            }
            finally
            {
                // The finally block re-enables the navigation bar on every path, including the
                // early return for the current panel and any logged exception.
                EnableOrDisableNavigationBar(exNavigationBar, true);
            }
        }
        /// <summary>
        /// Answers the attachments list's request for the tree node currently selected in
        /// treeView_Attachments. It returns null when there is no selection.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private System.Windows.Forms.TreeNode m_objAttachmentList_GetSelectedAttachmentTreeNodeEvent()
        {
            if (treeView_Attachments.SelectedNode != null)
            {
                return treeView_Attachments.SelectedNode;
            }
            return null;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void KeywordTabClicked()
        {
            // Shows the keyword search control in the pane, adds pending keywords to trv_Keywords,
            // then starts an asynchronous hit-count update over the completed files.
            try
            {
                if (!MessageClass.IsAddToEvidenceisGoingOn)
                {
                    EnableAddToEvidence();
                }
                if (MessageClass.m_font != null && m_objKeywordSearchControl != null)
                {
                    m_objBusinessLogic.SetFont(MessageClass.m_font, m_objKeywordSearchControl.Controls);
                }
                if (m_objKeywordSearchControl == null)
                {
                    // Compared with the search view, the keyword control shows the add-keywords
                    // button and hides the close, open-saved, save and look-for buttons.
                    SearchUserControlDisplayOptions searchOptions = new SearchUserControlDisplayOptions();
                    searchOptions.btnAddKeywords = true;
                    searchOptions.btnCloseSearchResult = false;
                    searchOptions.btnOpenSearchSavedResult = false;
                    searchOptions.btnSaveSearchResult = false;
                    searchOptions.btnLookFor = false;
                    searchOptions.btnRemoveDuplicates = MessageClass.ShowRemoveDuplicatesButton;
                    m_objKeywordSearchControl = CreateSearchUserControlObject(null, false, "exNavigationPanel_Keyword", searchOptions);

                }

                // This uses the same path rule as the search view: the trimmed destination plus
                // the day folder for working output, and the raw destination for saved results.
                m_objKeywordSearchControl.AppStoragePath = MessageClass.str_AppDestinationPath.TrimEnd('\\') + "\\" + m_objBusinessLogic.m_TodaysDateFolderName;

                m_objKeywordSearchControl.SaveSearchResultsStoragePath = MessageClass.str_AppDestinationPath;

                m_objKeywordSearchControl.initLocalizationStrings(MessageClass.str_SelectedLanguage, true);
                m_objKeywordSearchControl.SetSearchControlCaption(MessageClass.constants.SEARCHUSERCONTROL_LBL_KEYWORDSEARCH_CONTROL_CAPTION);
                
                m_objKeywordSearchControl.Dock = System.Windows.Forms.DockStyle.Fill;
                splitContainer1.Panel2.Controls.Add(m_objKeywordSearchControl);
                // Toggling visibility off and on forces the newly docked control to lay out and
                // repaint.
                m_objKeywordSearchControl.Visible = false;
                m_objKeywordSearchControl.Visible = true;

                // The flag is cleared before the keywords are added, so they are added only once
                // until the flag is set again. The tree is sorted after they are inserted.
                if (AddKeywordToTreeView)
                {
                    // Clearing the flag before adding means an exception inside
                    // addKeywordToTreeView still stops a second insertion on the next visit.
                    AddKeywordToTreeView = false;

                    addKeywordToTreeView();

                    SortTreeView(trv_Keywords);
                }


                KeywordSearchParams keywordSearchThreadParams = new KeywordSearchParams();
                // The hit count works over the table returned by GetAllCompletedFiles_DT and
                // updates the nodes of trv_Keywords.
                keywordSearchThreadParams.f_ObjDTReaders = m_objAllFileData.GetAllCompletedFiles_DT();
                keywordSearchThreadParams.f_objTreeView = trv_Keywords;

                // BeginInvoke runs the hit count on a thread-pool thread without blocking the UI.
                // With no callback and no EndInvoke, any failure in the count never comes back
                // here.
                AsynchKeywordDelegate asynchKeywordDelegate = new AsynchKeywordDelegate(m_objBusinessLogic.UpdateLocalKeywordHitCount);
                asynchKeywordDelegate.BeginInvoke(keywordSearchThreadParams, null, null);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "KeywordTabClicked", ex);
            }
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void SortTreeView(SysTreeView treeView)
        {
            try
            {
                // Marshals through the tree's own Invoke when called off the thread that created
                // the tree.
                if (treeView.InvokeRequired)
                {
                    treeView.Invoke(new SortTreeViewDelegate(SortTreeView), new object[] { treeView });
                }
                else
                {
                    // Sorting runs only on the tree's thread. Any error is logged, and the tree
                    // keeps its current order.
                    treeView.Sort();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SortTreeView", ex);
            }
        }
        #endregion
       
        #endregion
    }
}

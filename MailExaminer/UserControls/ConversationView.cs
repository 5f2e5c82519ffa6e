/*
 * Wraps a SuperGrid in a user control whose grid state and logic live in a
 * ConversationViewPresenter created with it; the properties just read and write that presenter's
 * fields. The first non-null table passed to LoadConversationMails builds the columns, the header
 * check box and the translated headers; every table then goes to the presenter to fill the rows.
 * Grid events flow back through the presenter before the host hears of them. A row click records
 * the selection, raises RowClickedEvent with the row's tag, and asks for another page when the row
 * is at either edge. Check changes update the presenter's record of checked items first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using ValvoLio.Classes;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// The conversation view of the mail list: a SuperGrid whose rows (one per mail, tagged with the tag column's value)
    /// are grouped by the group-by columns; its logic is in ConversationViewPresenter.
    /// </summary>
    internal class ConversationView : UserControl
    {
        internal enum ColumnType
        {
            String,
            CheckBox,
            Image,
            DateTime,
            Double
        }

        internal class HeaderCheckBoxDetails
        {
            internal bool AddHeaderCheckBox;
            internal bool AllowTriState;
            internal string CheckBoxColName;
        }

        internal delegate DataTable GetDataTableDelegate();
        /// <summary>
        /// Receives the clicked row's tag and the mouse button used.
        /// </summary>
        internal delegate void RowClickedDelegate(object p_TagValue, MouseButtons p_MouseButtons);
        internal delegate void RowCheckBoxValueChangedDelegate(object TagValue, bool CheckBoxVal);
        internal delegate void HeaderCheckBoxDelegate();

        internal event GetDataTableDelegate GetDataTableEvent;
        internal event RowClickedDelegate RowClickedEvent;
        internal event RowCheckBoxValueChangedDelegate RowCheckBoxValueChangedEvent;
        internal event HeaderCheckBoxDelegate HeaderCheckBoxCheckedEvent;
        internal event HeaderCheckBoxDelegate HeaderCheckBoxUnCheckedEvent;

        internal SuperGridControl superGrid_ConversationView;
        private readonly ConversationViewPresenter m_objPresenter;
        /// <summary>
        /// Kept so that columns built later by LoadConversationMails get translated headers; null
        /// until ChangeLanguage is called.
        /// </summary>
        private Dictionary<string, string> m_dictColumnDisplayNames;

        public ConversationView()
        {
            superGrid_ConversationView = new SuperGridControl { Dock = DockStyle.Fill };
            superGrid_ConversationView.RowClick += superGrid_ConversationView_RowClick;
            superGrid_ConversationView.AfterCheck += superGrid_ConversationView_AfterCheck;
            superGrid_ConversationView.ColumnHeaderClick += superGrid_ConversationView_ColumnHeaderClick;
            Controls.Add(superGrid_ConversationView);
            m_objPresenter = new ConversationViewPresenter(this);
        }

        #region Properties (kept by the presenter)

        /// <summary>
        /// The presenter is created in the constructor, so these properties can be used right after
        /// construction.
        /// </summary>
        internal List<string> HideColumns { get { return m_objPresenter.m_ColumnsNamesToHide; } set { m_objPresenter.m_ColumnsNamesToHide = value; } }
        internal Dictionary<string, Image> HeaderColumnImages { get { return m_objPresenter.m_HeaderColumnImages; } set { m_objPresenter.m_HeaderColumnImages = value; } }
        internal string TagColName { get { return m_objPresenter.m_TagColumnName; } set { m_objPresenter.m_TagColumnName = value; } }
        internal List<string> GroupByColumns { get { return m_objPresenter.m_GroupByCols; } set { m_objPresenter.m_GroupByCols = value; } }
        internal List<string> SortByColNames { get { return m_objPresenter.m_SortByCols; } set { m_objPresenter.m_SortByCols = value; } }
        internal string SelectColumnName { get { return m_objPresenter.m_SelectColumnName; } set { m_objPresenter.m_SelectColumnName = value; } }
        internal HeaderCheckBoxDetails HeaderChkBoxDetails { get { return m_objPresenter.m_HeaderCheckBoxDetails; } set { m_objPresenter.m_HeaderCheckBoxDetails = value; } }
        internal SortDirection SortColumnDirection { get { return m_objPresenter.m_SortColSortType; } set { m_objPresenter.m_SortColSortType = value; } }
        internal SortDirection GroupsSortColumnDirection { get { return m_objPresenter.m_GroupsSortType; } set { m_objPresenter.m_GroupsSortType = value; } }
        internal int RefreshGridViewAfterNRows { get { return m_objPresenter.m_RefreshGridViewAfterRows; } set { m_objPresenter.m_RefreshGridViewAfterRows = value; } }

        #endregion

        /// <summary>Shows the folder's mails; the columns are made from the first table shown.</summary>
        internal void LoadConversationMails(DataTable p_dtMails)
        {
            if (InvokeRequired)
            {
                // Invoke is synchronous, so a worker-thread caller returns after the rows are
                // loaded.
                Invoke(new Action<DataTable>(LoadConversationMails), p_dtMails);
                return;
            }
            // A null table clears the rows but keeps the columns.
            if (p_dtMails == null)
            {
                ClearData();
                return;
            }
            // Columns are built only while the grid has none, so later tables must share the first
            // table's columns. Their headers use the last names given to ChangeLanguage.
            if (superGrid_ConversationView.PrimaryGrid.Columns.Count == 0)
            {
                m_objPresenter.AddColumns(p_dtMails);
                m_objPresenter.ShowOrHideCheckBox();
                m_objPresenter.ChangeLanguage(m_dictColumnDisplayNames);
            }
            m_objPresenter.LoadConversationMails(p_dtMails);
        }

        internal bool AddRow(DataRow p_Row)
        {
            // The count the presenter returns through iAdded is not used here.
            int iAdded = 0;
            return m_objPresenter.AddRow(p_Row, true, true, ref iAdded);
        }

        internal bool RemoveRow(object p_TagValue) { return m_objPresenter.RemoveRow(p_TagValue); }
        internal void ClearData() { m_objPresenter.ClearData(); }
        internal void RefreshConversationView() { m_objPresenter.RefreshConversationView(); }
        internal int GetTotalRowsCount() { return m_objPresenter.GetTotalRowsCount(); }
        internal object GetCellValue(object p_TagValue, string p_ColumnName) { return m_objPresenter.GetCellValue(p_TagValue, p_ColumnName); }
        internal void SetCellValue(object p_TagValue, string p_ColumnName, object p_Value) { m_objPresenter.SetCellValue(p_TagValue, p_ColumnName, p_Value); }
        internal ArrayList GetAllSelectedItems() { return m_objPresenter.GetAllSelectedItems(); }
        internal object GetCurrentlySelectedItem() { return m_objPresenter.GetCurrentSelectedItem(); }
        internal void SetFont(Font p_Font) { m_objPresenter.SetFont(p_Font); }
        internal void EnableOrDisableGridView(bool p_Enable) { m_objPresenter.EnableOrDisableGridView(p_Enable); }
        internal void EnableOrDisableHeaderCheckBox(bool p_Enable) { m_objPresenter.EnableOrDisableHeaderCheckBox(p_Enable); }

        /// <summary>Column headers in the language chosen; kept for the columns made later.</summary>
        internal void ChangeLanguage(Dictionary<string, string> p_ColumnNamesAndDisplayNames)
        {
            // Stored before the presenter call so columns created afterwards pick up the same
            // names.
            m_dictColumnDisplayNames = p_ColumnNamesAndDisplayNames;
            m_objPresenter.ChangeLanguage(p_ColumnNamesAndDisplayNames);
        }

        /// <summary>Clicks the selected row, or the first row when none is selected.</summary>
        internal void CallGridViewRowClick()
        {
            // The active row wins. Otherwise the first row of the first visible, non-empty group
            // is used. Top-level elements that are not groups are skipped, and an empty grid
            // leaves nothing to click.
            GridRow objRow = superGrid_ConversationView.ActiveRow;
            if (objRow == null)
            {
                foreach (GridElement objElement in superGrid_ConversationView.PrimaryGrid.Rows)
                {
                    GridGroup objGroup = objElement as GridGroup;
                    if (objGroup != null && objGroup.Visible && objGroup.Rows.Count > 0)
                    {
                        objRow = (GridRow)objGroup.Rows[0];
                        break;
                    }
                }
            }
            // ClickRow raises RowClick, so the handler below runs just as for a user's click.
            if (objRow != null) superGrid_ConversationView.ClickRow(objRow);
        }

        internal void CheckHeaderCheckBox() { CheckAllRows(true); }
        internal void UnCheckHeaderCheckBox() { CheckAllRows(false); }
        /// <summary>
        /// Only the header image changes; rows and host events are left alone, unlike
        /// CheckHeaderCheckBox.
        /// </summary>
        internal void CheckHeaderCheckBoxOnly() { m_objPresenter.SetHeaderCheckBoxImage(true); }
        internal void UnCheckHeaderCheckBoxOnly() { m_objPresenter.SetHeaderCheckBoxImage(false); }

        /// <summary>Ticks or clears every row shown and the header, and tells the host.</summary>
        private void CheckAllRows(bool p_Checked)
        {
            // Only rows inside groups are touched. Each row's check box and the presenter's record
            // are set together.
            foreach (GridElement objElement in superGrid_ConversationView.PrimaryGrid.Rows)
            {
                GridGroup objGroup = objElement as GridGroup;
                if (objGroup == null) continue;
                foreach (GridElement objRow in objGroup.Rows)
                {
                    ((GridRow)objRow).Checked = p_Checked;
                    m_objPresenter.AddOrRemoveCheckedItemsEntry(objRow.Tag, p_Checked);
                }
            }
            m_objPresenter.SetHeaderCheckBoxImage(p_Checked);
            // Exactly one of the two host events is raised, matching p_Checked.
            if (p_Checked && HeaderCheckBoxCheckedEvent != null) HeaderCheckBoxCheckedEvent();
            if (!p_Checked && HeaderCheckBoxUnCheckedEvent != null) HeaderCheckBoxUnCheckedEvent();
        }

        private void superGrid_ConversationView_RowClick(object sender, GridRowClickEventArgs e)
        {
            // The mouse arguments and selection are stored on the presenter before the host hears
            // of the click.
            m_objPresenter.PreviousEventArgs = e.MouseEventArgs;
            m_objPresenter.SaveCurrentlySelectedItem(e.GridRow.Tag);
            if (RowClickedEvent != null) RowClickedEvent(e.GridRow.Tag, e.MouseEventArgs.Button);
            // The paging check runs after the host has handled the click.
            LoadNextPageAtEdge(e.GridRow);
        }

        /// <summary>A click on the last (first) row shown brings in the next (previous) page of the folder's mails.</summary>
        private void LoadNextPageAtEdge(GridRow p_objRow)
        {
            // Finds the first and last visible groups that have rows. For example, with groups A
            // (hidden), B (3 rows) and C (2 rows), first is B and last is C; clicking C's second
            // row loads Down and B's first row loads Up. A single row in a single group counts as
            // last, so Down wins.
            GridItemsCollection objGroups = superGrid_ConversationView.PrimaryGrid.Rows;
            GridGroup objFirst = null, objLast = null;
            foreach (GridElement objElement in objGroups)
            {
                GridGroup objGroup = objElement as GridGroup;
                if (objGroup == null || !objGroup.Visible || objGroup.Rows.Count == 0) continue;
                if (objFirst == null) objFirst = objGroup;
                objLast = objGroup;
            }
            if (objLast != null && objLast.Rows[objLast.Rows.Count - 1] == p_objRow)
                m_objPresenter.LoadConversationMails(ConversationViewPresenter.ScrollType.Down);
            else if (objFirst != null && objFirst.Rows[0] == p_objRow)
                m_objPresenter.LoadConversationMails(ConversationViewPresenter.ScrollType.Up);
        }

        private void superGrid_ConversationView_AfterCheck(object sender, GridAfterCheckEventArgs e)
        {
            // The presenter's checked-item record is updated before the host is told.
            m_objPresenter.AddOrRemoveCheckedItemsEntry(e.Item.Tag, e.Item.Checked);
            if (RowCheckBoxValueChangedEvent != null) RowCheckBoxValueChangedEvent(e.Item.Tag, e.Item.Checked);
        }

        /// <summary>A click on the check-box column's header ticks or clears every row, when the header box is enabled.</summary>
        private void superGrid_ConversationView_ColumnHeaderClick(object sender, GridColumnHeaderClickEventArgs e)
        {
            // Ignored when the header box is disabled, when there is no check-box column (index
            // below zero), or when another column was clicked.
            if (!m_objPresenter.m_HeaderCheckBoxEnabled || m_objPresenter.m_HeaderCheckBoxColIndex < 0
                || superGrid_ConversationView.PrimaryGrid.Columns.IndexOf(e.GridColumn) != m_objPresenter.m_HeaderCheckBoxColIndex)
            {
                return;
            }
            // The column's Tag holds the header state as a bool. Anything else counts as
            // unchecked, so the click checks every row; a true Tag makes it clear them all.
            CheckAllRows(!(e.GridColumn.Tag is bool && (bool)e.GridColumn.Tag));
        }
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// The conversation view of the mail list: the mails of the folder grouped by the group-by columns (a
    /// conversation's mails together), sorted, with a check-box column; rows are keyed by the tag column's value.
    /// </summary>
    internal class ConversationView : UserControl
    {
        internal enum ColumnType
        {
            Text,
            CheckBox,
            Image
        }

        internal class HeaderCheckBoxDetails
        {
            internal bool AddHeaderCheckBox;
            internal bool AllowTriState;
            internal string CheckBoxColName;
        }

        internal delegate DataTable GetDataTableDelegate();
        internal delegate void RowClickedDelegate(object p_TagValue, MouseButtons p_MouseButtons);
        internal delegate void RowCheckBoxValueChangedDelegate(object TagValue, bool CheckBoxVal);
        internal delegate void HeaderCheckBoxDelegate();

        internal event GetDataTableDelegate GetDataTableEvent;
        internal event RowClickedDelegate RowClickedEvent;
        internal event RowCheckBoxValueChangedDelegate RowCheckBoxValueChangedEvent;
        internal event HeaderCheckBoxDelegate HeaderCheckBoxCheckedEvent;
        internal event HeaderCheckBoxDelegate HeaderCheckBoxUnCheckedEvent;

        internal List<string> HideColumns;
        internal Dictionary<string, Image> HeaderColumnImages;
        internal string TagColName;
        internal List<string> GroupByColumns;
        internal List<string> SortByColNames;
        internal string SelectColumnName;
        internal HeaderCheckBoxDetails HeaderChkBoxDetails;
        internal SortDirection SortColumnDirection = SortDirection.Descending;
        internal SortDirection GroupsSortColumnDirection = SortDirection.Ascending;
        internal int RefreshGridViewAfterNRows = 50;

        private readonly DataGridView m_dgv;
        private readonly CheckBox m_chkHeader;
        private DataTable m_dtSource;
        private bool m_blHeaderChanging;

        public ConversationView()
        {
            m_dgv = new DataGridView
            {
                Dock = DockStyle.Fill,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                AutoGenerateColumns = true
            };
            m_chkHeader = new CheckBox { Dock = DockStyle.Top, Height = 20, Text = string.Empty };
            m_dgv.CellMouseClick += m_dgv_CellMouseClick;
            m_dgv.CurrentCellDirtyStateChanged += (s, e) => { if (m_dgv.IsCurrentCellDirty) m_dgv.CommitEdit(DataGridViewDataErrorContexts.Commit); };
            m_dgv.CellValueChanged += m_dgv_CellValueChanged;
            m_chkHeader.CheckedChanged += m_chkHeader_CheckedChanged;
            Controls.Add(m_dgv);
            Controls.Add(m_chkHeader);
        }

        /// <summary>Shows the mails of the table, grouped and sorted; the table's rows stay the view's rows.</summary>
        internal void LoadConversationMails(DataTable p_dtMails)
        {
            m_dtSource = p_dtMails;
            if (m_dtSource == null)
            {
                m_dgv.DataSource = null;
                return;
            }
            DataView view = new DataView(m_dtSource);
            view.Sort = BuildSort(view.Table);
            m_dgv.DataSource = view;
            ApplyColumns();
        }

        internal bool AddRow(DataRow p_Row)
        {
            if (p_Row == null) return false;
            if (m_dtSource == null)
            {
                LoadConversationMails(p_Row.Table);
                return true;
            }
            if (p_Row.Table != m_dtSource)
            {
                m_dtSource.ImportRow(p_Row);
            }
            return true;
        }

        internal bool RemoveRow(object p_TagValue)
        {
            DataRow row = FindRow(p_TagValue);
            if (row == null) return false;
            m_dtSource.Rows.Remove(row);
            return true;
        }

        internal void ClearData()
        {
            m_dgv.DataSource = null;
            m_dtSource = null;
        }

        internal void RefreshConversationView()
        {
            if (GetDataTableEvent != null)
            {
                LoadConversationMails(GetDataTableEvent());
            }
            else
            {
                m_dgv.Refresh();
            }
        }

        internal int GetTotalRowsCount()
        {
            return m_dtSource == null ? 0 : m_dtSource.Rows.Count;
        }

        /// <summary>The value of a column of the row with this tag, or of the row at this index when an int is given.</summary>
        internal object GetCellValue(object p_TagOrIndex, string p_ColumnName)
        {
            if (m_dtSource == null || !m_dtSource.Columns.Contains(p_ColumnName)) return null;
            DataRow row = null;
            if (p_TagOrIndex is int)
            {
                int index = (int)p_TagOrIndex;
                DataView view = m_dgv.DataSource as DataView;
                if (view != null && index >= 0 && index < view.Count) row = view[index].Row;
            }
            else
            {
                row = FindRow(p_TagOrIndex);
            }
            return row == null ? null : row[p_ColumnName];
        }

        internal void SetCellValue(object p_TagValue, string p_ColumnName, object p_Value)
        {
            DataRow row = FindRow(p_TagValue);
            if (row != null && m_dtSource.Columns.Contains(p_ColumnName)) row[p_ColumnName] = p_Value ?? DBNull.Value;
        }

        /// <summary>The tags of the rows whose check box is ticked.</summary>
        internal ArrayList GetAllSelectedItems()
        {
            ArrayList arrTags = new ArrayList();
            if (m_dtSource == null || string.IsNullOrEmpty(SelectColumnName) || !m_dtSource.Columns.Contains(SelectColumnName)) return arrTags;
            foreach (DataRow row in m_dtSource.Rows)
            {
                if (row.RowState != DataRowState.Deleted && row[SelectColumnName] is bool && (bool)row[SelectColumnName])
                {
                    arrTags.Add(TagOf(row));
                }
            }
            return arrTags;
        }

        internal object GetCurrentlySelectedItem()
        {
            DataRowView rowView = m_dgv.CurrentRow == null ? null : m_dgv.CurrentRow.DataBoundItem as DataRowView;
            return rowView == null ? null : TagOf(rowView.Row);
        }

        /// <summary>Raises the row click for the current row, as a left click.</summary>
        internal void CallGridViewRowClick()
        {
            object tag = GetCurrentlySelectedItem();
            if (tag == null && m_dgv.Rows.Count > 0)
            {
                m_dgv.CurrentCell = m_dgv.Rows[0].Cells[FirstVisibleColumn()];
                tag = GetCurrentlySelectedItem();
            }
            if (tag != null && RowClickedEvent != null) RowClickedEvent(tag, MouseButtons.Left);
        }

        internal void ChangeLanguage(Dictionary<string, string> p_ColumnNamesAndDisplayNames)
        {
            if (p_ColumnNamesAndDisplayNames == null) return;
            foreach (DataGridViewColumn column in m_dgv.Columns)
            {
                string strText;
                if (p_ColumnNamesAndDisplayNames.TryGetValue(column.DataPropertyName, out strText)) column.HeaderText = strText;
            }
        }

        internal void SetFont(Font p_Font)
        {
            if (p_Font != null) m_dgv.Font = p_Font;
        }

        internal void EnableOrDisableGridView(bool p_Enable) { m_dgv.Enabled = p_Enable; }
        internal void EnableOrDisableHeaderCheckBox(bool p_Enable) { m_chkHeader.Enabled = p_Enable; }
        internal void CheckHeaderCheckBox() { SetAllChecks(true); SetHeader(true); }
        internal void UnCheckHeaderCheckBox() { SetAllChecks(false); SetHeader(false); }
        internal void CheckHeaderCheckBoxOnly() { SetHeader(true); }
        internal void UnCheckHeaderCheckBoxOnly() { SetHeader(false); }

        private void SetHeader(bool p_Value)
        {
            m_blHeaderChanging = true;
            m_chkHeader.Checked = p_Value;
            m_blHeaderChanging = false;
        }

        private void SetAllChecks(bool p_Value)
        {
            if (m_dtSource == null || string.IsNullOrEmpty(SelectColumnName) || !m_dtSource.Columns.Contains(SelectColumnName)) return;
            foreach (DataRow row in m_dtSource.Rows)
            {
                if (row.RowState != DataRowState.Deleted) row[SelectColumnName] = p_Value;
            }
        }

        private void m_chkHeader_CheckedChanged(object sender, EventArgs e)
        {
            if (m_blHeaderChanging) return;
            SetAllChecks(m_chkHeader.Checked);
            if (m_chkHeader.Checked && HeaderCheckBoxCheckedEvent != null) HeaderCheckBoxCheckedEvent();
            if (!m_chkHeader.Checked && HeaderCheckBoxUnCheckedEvent != null) HeaderCheckBoxUnCheckedEvent();
        }

        private void m_dgv_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0) return;
            DataRowView rowView = m_dgv.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (rowView != null && RowClickedEvent != null) RowClickedEvent(TagOf(rowView.Row), e.Button);
        }

        private void m_dgv_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || m_dgv.Columns[e.ColumnIndex].DataPropertyName != SelectColumnName) return;
            DataRowView rowView = m_dgv.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (rowView != null && RowCheckBoxValueChangedEvent != null)
            {
                RowCheckBoxValueChangedEvent(TagOf(rowView.Row), rowView.Row[SelectColumnName] is bool && (bool)rowView.Row[SelectColumnName]);
            }
        }

        private string BuildSort(DataTable p_dt)
        {
            List<string> lstSort = new List<string>();
            if (GroupByColumns != null)
            {
                foreach (string col in GroupByColumns)
                    if (p_dt.Columns.Contains(col)) lstSort.Add("[" + col + "]" + (GroupsSortColumnDirection == SortDirection.Descending ? " DESC" : " ASC"));
            }
            if (SortByColNames != null)
            {
                foreach (string col in SortByColNames)
                    if (p_dt.Columns.Contains(col)) lstSort.Add("[" + col + "]" + (SortColumnDirection == SortDirection.Ascending ? " ASC" : " DESC"));
            }
            return string.Join(", ", lstSort.ToArray());
        }

        private void ApplyColumns()
        {
            foreach (DataGridViewColumn column in m_dgv.Columns)
            {
                string name = column.DataPropertyName;
                column.ReadOnly = name != SelectColumnName;
                if ((HideColumns != null && HideColumns.Contains(name)) || name == TagColName) column.Visible = false;
                Image image;
                if (HeaderColumnImages != null && HeaderColumnImages.TryGetValue(name, out image) && image != null) column.HeaderText = string.Empty;
            }
            m_chkHeader.Visible = HeaderChkBoxDetails != null && HeaderChkBoxDetails.AddHeaderCheckBox;
        }

        private int FirstVisibleColumn()
        {
            foreach (DataGridViewColumn column in m_dgv.Columns) if (column.Visible) return column.Index;
            return 0;
        }

        private object TagOf(DataRow p_Row)
        {
            return (!string.IsNullOrEmpty(TagColName) && p_Row.Table.Columns.Contains(TagColName)) ? p_Row[TagColName] : null;
        }

        private DataRow FindRow(object p_TagValue)
        {
            if (m_dtSource == null || p_TagValue == null || string.IsNullOrEmpty(TagColName) || !m_dtSource.Columns.Contains(TagColName)) return null;
            foreach (DataRow row in m_dtSource.Rows)
            {
                if (row.RowState == DataRowState.Deleted) continue;
                object tag = row[TagColName];
                if (p_TagValue.Equals(tag) || Convert.ToString(p_TagValue) == Convert.ToString(tag)) return row;
            }
            return null;
        }
    }
}

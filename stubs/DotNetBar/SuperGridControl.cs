// Stand-in for the DotNetBar SuperGrid: a grid of columns and rows, grouped into GridGroups by its group columns, drawn with a ListView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid.Style;

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    public enum Alignment
    {
        NotSet,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public class CellVisualStyle
    {
        public Font Font;
        public Alignment Alignment;
        public Image Image;
        public Alignment ImageAlignment;
    }

    public class VisualStyles
    {
        private readonly CellVisualStyle m_objDefault = new CellVisualStyle();
        public CellVisualStyle Default { get { return m_objDefault; } }
    }
}

namespace DevComponents.DotNetBar.SuperGrid
{
    public enum ColumnAutoSizeMode { NotSet, None, Fill }
    public enum ColumnResizeMode { None, MoveFollowingElements, ResizeRows }
    public enum ColumnSortMode { None, Single, Multiple }
    public enum ImageSizeMode { Normal, StretchImage, CenterImage, Zoom }

    /// <summary>The editor of an image column: the image list and how its images are sized.</summary>
    public class GridImageEditControl
    {
        public ImageList ImageList;
        public ImageSizeMode ImageSizeMode;
    }

    public class GridElement
    {
        public object Tag;
        private bool m_blVisible = true;
        internal GridPanel m_objPanel;

        public bool Visible
        {
            get { return m_blVisible; }
            set { m_blVisible = value; Changed(); }
        }

        internal void Changed()
        {
            if (m_objPanel != null) m_objPanel.Changed();
        }
    }

    public class GridColumn : GridElement
    {
        public string Name;
        public string HeaderText;
        public Type DataType;
        public int Width = 100;
        public bool ReadOnly;
        public ColumnAutoSizeMode AutoSizeMode;
        public ColumnResizeMode ResizeMode;
        public ColumnSortMode ColumnSortMode = ColumnSortMode.Single;
        public Type EditorType;
        public object[] EditorParams;
        public SortDirection GroupDirection;
        private readonly VisualStyles m_objHeaderStyles = new VisualStyles();
        private readonly VisualStyles m_objCellStyles = new VisualStyles();
        public VisualStyles HeaderStyles { get { return m_objHeaderStyles; } }
        public VisualStyles CellStyles { get { return m_objCellStyles; } }
    }

    public class GridCell
    {
        private object m_objValue;
        internal GridRow m_objRow;

        public GridCell(object p_objValue)
        {
            m_objValue = p_objValue;
        }

        public object Value
        {
            get { return m_objValue; }
            set { m_objValue = value; if (m_objRow != null) m_objRow.Changed(); }
        }

        public GridRow GridRow { get { return m_objRow; } }
    }

    public class GridCellCollection : IEnumerable
    {
        private readonly List<GridCell> m_lstCells = new List<GridCell>();
        private readonly GridRow m_objRow;

        internal GridCellCollection(GridRow p_objRow)
        {
            m_objRow = p_objRow;
        }

        public void Add(GridCell p_objCell)
        {
            p_objCell.m_objRow = m_objRow;
            m_lstCells.Add(p_objCell);
        }

        public int Count { get { return m_lstCells.Count; } }
        public GridCell this[int p_iIndex] { get { return m_lstCells[p_iIndex]; } }
        public IEnumerator GetEnumerator() { return m_lstCells.GetEnumerator(); }
    }

    public class GridRow : GridElement
    {
        private readonly GridCellCollection m_objCells;
        private bool m_blChecked;

        public GridRow()
        {
            m_objCells = new GridCellCollection(this);
        }

        public GridCellCollection Cells { get { return m_objCells; } }

        public bool Checked
        {
            get { return m_blChecked; }
            set { m_blChecked = value; Changed(); }
        }
    }

    /// <summary>The rows of a panel or of a group; a row added to a panel that has group columns goes into its group.</summary>
    public class GridItemsCollection : IEnumerable
    {
        private readonly List<GridElement> m_lstItems = new List<GridElement>();
        private readonly GridPanel m_objPanel;
        private readonly GridGroup m_objGroup;

        internal GridItemsCollection(GridPanel p_objPanel, GridGroup p_objGroup)
        {
            m_objPanel = p_objPanel;
            m_objGroup = p_objGroup;
        }

        private GridPanel Panel { get { return m_objGroup != null ? m_objGroup.m_objPanel : m_objPanel; } }

        public void Add(GridElement p_objItem)
        {
            GridRow objRow = p_objItem as GridRow;
            if (m_objGroup == null && objRow != null && !(objRow is GridGroup) && m_objPanel.GroupColumns.Count > 0)
            {
                m_objPanel.GroupOf(objRow).Rows.Add(objRow);
                return;
            }
            p_objItem.m_objPanel = Panel;
            m_lstItems.Add(p_objItem);
            if (Panel != null) Panel.Changed();
        }

        internal void Insert(int p_iIndex, GridElement p_objItem)
        {
            p_objItem.m_objPanel = Panel;
            m_lstItems.Insert(p_iIndex, p_objItem);
        }

        public void RemoveAt(int p_iIndex)
        {
            m_lstItems.RemoveAt(p_iIndex);
            if (Panel != null) Panel.Changed();
        }

        public void Clear()
        {
            m_lstItems.Clear();
            if (Panel != null) Panel.Changed();
        }

        public int Count { get { return m_lstItems.Count; } }
        public GridElement this[int p_iIndex] { get { return m_lstItems[p_iIndex]; } }
        public IEnumerator GetEnumerator() { return m_lstItems.GetEnumerator(); }
    }

    /// <summary>The rows whose group-column values are the same, under one heading.</summary>
    public class GridGroup : GridRow
    {
        private readonly GridItemsCollection m_objRows;
        private readonly VisualStyles m_objCellStyles = new VisualStyles();
        public string Text;
        internal object[] m_arrKey;

        public GridGroup()
        {
            m_objRows = new GridItemsCollection(null, this);
        }

        public GridItemsCollection Rows { get { return m_objRows; } }
        public VisualStyles CellStyles { get { return m_objCellStyles; } }

        /// <summary>The cell of a row of the group, by the row's and the column's index; null past the row's cells.</summary>
        public GridCell GetCell(int p_iRowIndex, int p_iColumnIndex)
        {
            GridRow objRow = m_objRows[p_iRowIndex] as GridRow;
            return (objRow == null || p_iColumnIndex < 0 || p_iColumnIndex >= objRow.Cells.Count) ? null : objRow.Cells[p_iColumnIndex];
        }

        /// <summary>Rows are removed at once here, so nothing is left to purge.</summary>
        public void PurgeDeletedRows()
        {
        }
    }

    public class GridColumnCollection : IEnumerable
    {
        private readonly List<GridColumn> m_lstColumns = new List<GridColumn>();
        private readonly GridPanel m_objPanel;

        internal GridColumnCollection(GridPanel p_objPanel)
        {
            m_objPanel = p_objPanel;
        }

        public void Add(GridColumn p_objColumn)
        {
            p_objColumn.m_objPanel = m_objPanel;
            m_lstColumns.Add(p_objColumn);
            m_objPanel.Changed();
        }

        public int IndexOf(GridColumn p_objColumn) { return m_lstColumns.IndexOf(p_objColumn); }
        public int Count { get { return m_lstColumns.Count; } }
        public GridColumn this[int p_iIndex] { get { return m_lstColumns[p_iIndex]; } }
        public IEnumerator GetEnumerator() { return m_lstColumns.GetEnumerator(); }
    }

    public class GridPanel : GridElement
    {
        private readonly GridColumnCollection m_objColumns;
        private readonly GridItemsCollection m_objRows;
        private readonly List<GridColumn> m_lstGroupColumns = new List<GridColumn>();
        private readonly List<GridColumn> m_lstSortColumns = new List<GridColumn>();
        internal SuperGridControl m_objGrid;
        public bool CheckBoxes;
        public bool ShowCheckBox;

        public GridPanel()
        {
            m_objColumns = new GridColumnCollection(this);
            m_objRows = new GridItemsCollection(this, null);
        }

        public GridColumnCollection Columns { get { return m_objColumns; } }
        public GridItemsCollection Rows { get { return m_objRows; } }
        public List<GridColumn> GroupColumns { get { return m_lstGroupColumns; } }
        public List<GridColumn> SortColumns { get { return m_lstSortColumns; } }

        internal new void Changed()
        {
            if (m_objGrid != null) m_objGrid.ScheduleRedraw();
        }

        /// <summary>The group of the row's group-column values, made (in its place by the first group column's direction) when new.</summary>
        internal GridGroup GroupOf(GridRow p_objRow)
        {
            object[] arrKey = new object[m_lstGroupColumns.Count];
            for (int i = 0; i < arrKey.Length; i++)
            {
                int iColumn = m_objColumns.IndexOf(m_lstGroupColumns[i]);
                arrKey[i] = iColumn >= 0 && iColumn < p_objRow.Cells.Count ? p_objRow.Cells[iColumn].Value : null;
            }
            int iInsertAt = m_objRows.Count;
            for (int i = 0; i < m_objRows.Count; i++)
            {
                GridGroup objGroup = m_objRows[i] as GridGroup;
                if (objGroup == null) continue;
                int iCompare = Compare(arrKey, objGroup.m_arrKey);
                if (iCompare == 0) return objGroup;
                if (m_lstGroupColumns[0].GroupDirection == SortDirection.Descending) iCompare = -iCompare;
                if (iCompare < 0 && iInsertAt == m_objRows.Count) iInsertAt = i;
            }
            GridGroup objNew = new GridGroup { m_arrKey = arrKey };
            objNew.Text = string.Join(" ", Array.ConvertAll(arrKey, k => Convert.ToString(k)));
            m_objRows.Insert(iInsertAt, objNew);
            return objNew;
        }

        private static int Compare(object[] p_arrA, object[] p_arrB)
        {
            for (int i = 0; i < p_arrA.Length; i++)
            {
                int iCompare = Comparer.Default.Compare(p_arrA[i] is DBNull ? null : p_arrA[i], p_arrB[i] is DBNull ? null : p_arrB[i]);
                if (iCompare != 0) return iCompare;
            }
            return 0;
        }
    }

    public class GridRowClickEventArgs : EventArgs
    {
        public readonly GridRow GridRow;
        public readonly MouseEventArgs MouseEventArgs;

        public GridRowClickEventArgs(GridRow p_objRow, MouseEventArgs p_objArgs)
        {
            GridRow = p_objRow;
            MouseEventArgs = p_objArgs;
        }
    }

    public class GridAfterCheckEventArgs : EventArgs
    {
        public readonly GridRow Item;

        public GridAfterCheckEventArgs(GridRow p_objItem)
        {
            Item = p_objItem;
        }
    }

    public class GridColumnHeaderClickEventArgs : EventArgs
    {
        public readonly GridColumn GridColumn;

        public GridColumnHeaderClickEventArgs(GridColumn p_objColumn)
        {
            GridColumn = p_objColumn;
        }
    }

    /// <summary>
    /// The grid control: its PrimaryGrid's visible columns, groups (as list groups) and rows, with check boxes when the
    /// panel shows them; raises row clicks, check changes and header clicks.
    /// </summary>
    public class SuperGridControl : UserControl
    {
        private readonly GridPanel m_objPrimaryGrid = new GridPanel();
        private readonly ListView m_lvGrid;
        private bool m_blRedrawPending;
        private bool m_blRedrawing;

        public event EventHandler<GridRowClickEventArgs> RowClick;
        public event EventHandler<GridAfterCheckEventArgs> AfterCheck;
        public event EventHandler<GridColumnHeaderClickEventArgs> ColumnHeaderClick;

        public SuperGridControl()
        {
            m_objPrimaryGrid.m_objGrid = this;
            m_lvGrid = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            m_lvGrid.MouseUp += m_lvGrid_MouseUp;
            m_lvGrid.ItemChecked += m_lvGrid_ItemChecked;
            m_lvGrid.ColumnClick += (s, e) =>
            {
                GridColumn objColumn = m_lvGrid.Columns[e.Column].Tag as GridColumn;
                if (objColumn != null && ColumnHeaderClick != null) ColumnHeaderClick(this, new GridColumnHeaderClickEventArgs(objColumn));
            };
            Controls.Add(m_lvGrid);
        }

        public GridPanel PrimaryGrid { get { return m_objPrimaryGrid; } }

        /// <summary>The row selected in the grid (null when none).</summary>
        public GridRow ActiveRow
        {
            get { return m_lvGrid.SelectedItems.Count == 0 ? null : m_lvGrid.SelectedItems[0].Tag as GridRow; }
        }

        /// <summary>Selects the row and raises its click, as a left click.</summary>
        public void ClickRow(GridRow p_objRow)
        {
            Redraw();
            foreach (ListViewItem objItem in m_lvGrid.Items)
            {
                if (objItem.Tag != p_objRow) continue;
                objItem.Selected = true;
                if (RowClick != null) RowClick(this, new GridRowClickEventArgs(p_objRow, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)));
                return;
            }
        }

        public override void Refresh()
        {
            Redraw();
            base.Refresh();
        }

        internal void ScheduleRedraw()
        {
            if (m_blRedrawPending || !IsHandleCreated) return;
            m_blRedrawPending = true;
            BeginInvoke(new MethodInvoker(Redraw));
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Redraw();
        }

        private void Redraw()
        {
            m_blRedrawPending = false;
            m_blRedrawing = true;
            m_lvGrid.BeginUpdate();
            try
            {
                object objSelected = ActiveRow;
                m_lvGrid.Items.Clear();
                m_lvGrid.Groups.Clear();
                m_lvGrid.Columns.Clear();
                m_lvGrid.Font = Font;
                m_lvGrid.CheckBoxes = m_objPrimaryGrid.CheckBoxes && m_objPrimaryGrid.ShowCheckBox;
                List<int> lstShown = new List<int>();
                for (int i = 0; i < m_objPrimaryGrid.Columns.Count; i++)
                {
                    GridColumn objColumn = m_objPrimaryGrid.Columns[i];
                    if (!objColumn.Visible) continue;
                    lstShown.Add(i);
                    ColumnHeader objHeader = m_lvGrid.Columns.Add(objColumn.HeaderText ?? string.Empty, objColumn.AutoSizeMode == ColumnAutoSizeMode.Fill ? 120 : objColumn.Width);
                    objHeader.Tag = objColumn;
                }
                foreach (GridElement objElement in m_objPrimaryGrid.Rows)
                {
                    GridGroup objGroup = objElement as GridGroup;
                    if (objGroup == null)
                    {
                        AddItem(objElement as GridRow, lstShown, null, objSelected);
                        continue;
                    }
                    if (!objGroup.Visible || objGroup.Rows.Count == 0) continue;
                    ListViewGroup objListGroup = new ListViewGroup(objGroup.Text + " (" + objGroup.Rows.Count + ")");
                    m_lvGrid.Groups.Add(objListGroup);
                    foreach (GridElement objRow in objGroup.Rows) AddItem(objRow as GridRow, lstShown, objListGroup, objSelected);
                }
            }
            finally
            {
                m_lvGrid.EndUpdate();
                m_blRedrawing = false;
            }
        }

        private void AddItem(GridRow p_objRow, List<int> p_lstShown, ListViewGroup p_objGroup, object p_objSelected)
        {
            if (p_objRow == null || !p_objRow.Visible) return;
            ListViewItem objItem = new ListViewItem { Tag = p_objRow, Group = p_objGroup, Checked = p_objRow.Checked };
            for (int i = 0; i < p_lstShown.Count; i++)
            {
                int iCell = p_lstShown[i];
                object objValue = iCell < p_objRow.Cells.Count ? p_objRow.Cells[iCell].Value : null;
                string strText = objValue == null || objValue is Image || objValue is DBNull ? string.Empty : Convert.ToString(objValue);
                if (i == 0) objItem.Text = strText; else objItem.SubItems.Add(strText);
            }
            m_lvGrid.Items.Add(objItem);
            if (p_objRow == p_objSelected) objItem.Selected = true;
        }

        private void m_lvGrid_MouseUp(object sender, MouseEventArgs e)
        {
            ListViewItem objItem = m_lvGrid.GetItemAt(e.X, e.Y);
            if (objItem != null && RowClick != null) RowClick(this, new GridRowClickEventArgs((GridRow)objItem.Tag, e));
        }

        private void m_lvGrid_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (m_blRedrawing) return;
            GridRow objRow = (GridRow)e.Item.Tag;
            if (objRow.Checked == e.Item.Checked) return;
            m_blRedrawing = true;
            objRow.Checked = e.Item.Checked;
            m_blRedrawing = false;
            if (AfterCheck != null) AfterCheck(this, new GridAfterCheckEventArgs(objRow));
        }
    }
}

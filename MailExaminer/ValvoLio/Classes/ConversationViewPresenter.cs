using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using DevComponents.DotNetBar.SuperGrid.Style;
using Logger;
using MailExaminer.Properties;
using MailXaminerCommonUtility;
using MailExaminer.UserControls;

namespace ValvoLio.Classes
{
    /// <summary>
    /// Holds all paging, column-position and checked-item state for one ConversationView. ClearData
    /// resets only the grid rows, the checks, the selection and the RowChanged subscription; the
    /// column maps built by AddColumns stay as they are.
    /// </summary>
    internal class ConversationViewPresenter
    {
        #region Global Variables

        private const string CLASS_NAME = "ConversationViewPresenter";
        /// <summary>
        /// Every catch block in the class writes to this one logger, passing CLASS_NAME and the
        /// method name.
        /// </summary>
        private ExceptionLogger m_objLogFile = new ExceptionLogger(string.Empty);

        /// <summary>
        /// Stored by EnableOrDisableHeaderCheckBox; nothing else in this class reads or changes it.
        /// </summary>
        internal bool m_HeaderCheckBoxEnabled = true;
        ConversationView m_ConversationView;
        /// <summary>
        /// Taken only inside AddRow, so the grid-full check and the add that follows it run as one
        /// step.
        /// </summary>
        private object m_objAddRowLock = new object();

        /// <summary>
        /// After LoadConversationMails this is the sorted copy that SortDT produced (when sort
        /// columns are set), not the caller's table. The paging indexes m_DataTableLowerLimit and
        /// m_DataTableUpperLimit refer to rows of this table.
        /// </summary>
        internal DataTable m_ConversationMailsDT;
        /// <summary>
        /// The table that mailsDT_RowChanged is attached to, which ClearData detaches from.
        /// </summary>
        private DataTable m_RowChangedSourceDT;

        /// <summary>
        /// Reset to null by ClearData.
        /// </summary>
        internal MouseEventArgs PreviousEventArgs;

        /// <summary>
        /// Columns whose names appear here are created with Visible set to false (see ShowColumn).
        /// </summary>
        internal List<string> m_ColumnsNamesToHide = new List<string>();
        /// <summary>
        /// Header image per column name. A column that gets an image is given an empty header text
        /// so that only the image shows, both when it is created and in ChangeLanguage.
        /// </summary>
        internal Dictionary<string, Image> m_HeaderColumnImages = new Dictionary<string, Image>();
        private Dictionary<string, int> m_GroupByColNamesAndIndex = new Dictionary<string, int>();
        /// <summary>
        /// Maps a column name to its position in the DataTable given to AddColumns. That position
        /// is also the order in which the grid columns are added and the order of the cells that
        /// GetRowObject builds, so GetCellValue, GetCellValues and SetCellValue use it as the cell
        /// index.
        /// </summary>
        private Dictionary<string, int> m_ColumnNameAndColIndex = new Dictionary<string, int>();
        /// <summary>
        /// Columns named here are added to the grid's GroupColumns with the direction
        /// m_GroupsSortType.
        /// </summary>
        internal List<string> m_GroupByCols = new List<string>();
        /// <summary>
        /// Used twice: SortDT sorts the DataTable copy by these names in list order, with the first
        /// name as the primary key, and addColToTreeListView adds the matching grid columns to
        /// SortColumns.
        /// </summary>
        internal List<string> m_SortByCols = new List<string>();
        private Dictionary<string, int> m_SortByColNamesAndIndex = new Dictionary<string, int>();

        /// <summary>
        /// The value of this column becomes each GridRow's Tag. That Tag is the key for cell
        /// lookups, checked items, the current selection and row removal.
        /// </summary>
        internal string m_TagColumnName;
        /// <summary>
        /// The boolean column whose value sets GridRow.Checked and feeds m_CheckedItems.
        /// GetRowObject blanks its cell value after reading it.
        /// </summary>
        internal string m_SelectColumnName;
        /// <summary>
        /// Stays -1 until AddColumns meets a column named m_SelectColumnName. While it is -1 no
        /// cell matches, so rows get no checked state and m_CheckedItems is not touched.
        /// </summary>
        private int m_SelectColumnNameIndex = -1;
        /// <summary>
        /// Stays -1 until AddColumns meets m_TagColumnName. While it is -1, GetRowObject leaves
        /// every row's Tag null, so tag lookups can only match a null tag.
        /// </summary>
        private int m_TagColIndex = -1;

        internal Font m_Font;
        private int RowHeight = 18;

        /// <summary>
        /// One direction for all sort columns: SortDTByColumn writes it after every column name in
        /// the sort expression.
        /// </summary>
        internal SortDirection m_SortColSortType = SortDirection.Descending;
        /// <summary>
        /// Set as GroupDirection on each group column in addColToTreeListView.
        /// </summary>
        internal SortDirection m_GroupsSortType = SortDirection.Ascending;

        /// <summary>
        /// During the initial load the counter must pass this value before a refresh happens. With
        /// 50, the refresh comes on the 51st row and the counter then restarts from 0.
        /// </summary>
        internal int m_RefreshGridViewAfterRows = 50;

        /// <summary>
        /// Created in the constructor. Its CheckBoxColName is matched in SaveHeaderCheckBoxColIndex
        /// and its AddHeaderCheckBox drives ShowOrHideCheckBox.
        /// </summary>
        internal ConversationView.HeaderCheckBoxDetails m_HeaderCheckBoxDetails;
        /// <summary>
        /// Window size. The initial load stops after this many rows, rows arriving through
        /// RowChanged are dropped once the grid holds exactly this many, and AddRow's AddRowToDT
        /// path compares against it.
        /// </summary>
        internal int m_TotalNumberOfRowsToShowInTreeListView = 110;

        /// <summary>
        /// Stays -1 until AddColumns finds the column named by
        /// m_HeaderCheckBoxDetails.CheckBoxColName. SetHeaderCheckBoxImage indexes the grid columns
        /// with it.
        /// </summary>
        internal int m_HeaderCheckBoxColIndex = -1;

        internal int m_TreeListViewRowsLimit = 110;
        private string m_PreviousGroupName;
        internal int m_RowsAddingThresholdLimit = 10;
        internal int m_RowsRemovingThresholdLimit = 10;
        #endregion

        /// <summary>
        /// Index in m_ConversationMailsDT of the first row currently shown in the grid. It is 0
        /// after a load, rises by the number of rows trimmed from the top on scroll down, and falls
        /// by the number of rows added on scroll up.
        /// </summary>
        internal int m_DataTableLowerLimit;
        /// <summary>
        /// Index just past the last row shown. Together with the lower bound it describes the shown
        /// range, for example 0 and 110 after loading a 500-row table, then 30 and 140 after one
        /// scroll down.
        /// </summary>
        internal int m_DataTableUpperLimit;
        /// <summary>
        /// Largest batch that one scroll step adds. The same number of rows is then trimmed from
        /// the opposite end.
        /// </summary>
        int m_NoOfRowsToAddWhenThresholdReached = 30;
        int m_NoOfRowsToRemoveWhenThresholdReached = 30;

        /// <summary>
        /// Shared between the initial load loop and AddRow. When it is 0 at the end of AddRow the
        /// grid is refreshed, and AddRow increases it for rows that arrive through RowChanged.
        /// </summary>
        private int m_UpdateTreeListViewCounter;

        /// <summary>
        /// Handed to each image column's editor through EditorParams.
        /// </summary>
        ImageList m_imgList;

        /// <summary>
        /// Tags of checked rows, compared with Equals. Paging rows out of the grid does not remove
        /// their entries, so checks are kept for rows outside the window. GetRowObject updates an
        /// entry again when its row is rebuilt.
        /// </summary>
        internal ArrayList m_CheckedItems;
        /// <summary>
        /// Set by SaveCurrentlySelectedItem and used by RemoveCurrentSelectedRow to find the row to
        /// delete.
        /// </summary>
        internal object m_CurrentlySelectedItem;

        #region C Tor

        /// <summary>
        /// Only stores the view and creates the empty checkbox details and checked list. Columns
        /// come later from AddColumns and rows from LoadConversationMails.
        /// </summary>
        public ConversationViewPresenter(ConversationView p_conversationView)
        {
            try
            {
                m_ConversationView = p_conversationView;

                m_HeaderCheckBoxDetails = new ConversationView.HeaderCheckBoxDetails();
                m_CheckedItems = new ArrayList();
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, Ex);
            }
        }

        #endregion

        #region Set Properties

        /// <summary>
        /// AddColumns calls this for every column. Only the name equal to CheckBoxColName records
        /// its index; if no name matches, the index keeps its previous value, which starts at -1.
        /// </summary>
        internal void SaveHeaderCheckBoxColIndex(string ColumnName, int index)
        {
            try
            {
                if (ColumnName == m_HeaderCheckBoxDetails.CheckBoxColName)
                {
                    m_HeaderCheckBoxColIndex = index;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveHeaderCheckBoxColIndex", Ex);
            }
        }

        internal void SetFont(Font font)
        {
            try
            {
                // Called from another thread, this re-invokes itself on the grid's thread and
                // returns.
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    m_ConversationView.superGrid_ConversationView.Invoke(new ChangeFont(SetFont), new object[] { font });
                }
                else
                {
                    // A null font is ignored and the grid keeps its current font.
                    if (font != null)
                    {   //set for treelist view
                        m_ConversationView.superGrid_ConversationView.Font = font;

                        //set for columns
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count; i++)
                        {
                            // Sets the default cell style font of each column, so that cells
                            // without their own style use the new font.
                            m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].CellStyles.Default.Font = font;
                        }
                        //set for rows
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                        {
                            // The code treats every top-level grid row as a GridGroup. A plain
                            // GridRow at that level makes the cast throw, and the exception is
                            // logged.
                            GridGroup row = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];
                            row.CellStyles.Default.Font = font;
                            break;
                        }
                        m_ConversationView.superGrid_ConversationView.Refresh();
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetFont", Ex);
            }
        }

        /// <summary>
        /// Empties the grid and the per-load state while keeping the columns, so AddColumns'
        /// one-time setup is still valid for the next load.
        /// </summary>
        internal void ClearData()
        {
            try
            {
                if (m_ConversationView != null)
                {
                    if (m_ConversationView.InvokeRequired)
                    {
                        // Runs again on the view's thread and does nothing more on the calling
                        // thread.
                        m_ConversationView.Invoke(new ClearDataDelegate(ClearData));
                    }
                    else
                    {
                        if (m_ConversationView.superGrid_ConversationView != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                        {
                            m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Clear();
                        }
                        m_ConversationView.superGrid_ConversationView.Refresh();

                        //do not clear columns unnecessarily, else it would load columns multiple times. function Add_Columns() is not supposed to be called multiple times
                        PreviousEventArgs = null;

                        // A new list replaces the old one, so any list that GetAllSelectedItems
                        // handed out earlier is not affected.
                        m_CheckedItems = new ArrayList();
                        m_CurrentlySelectedItem = null;

                        // Unsubscribes from the table recorded by the last load, so rows added to
                        // that table later no longer reach the grid. m_ConversationMailsDT and the
                        // window bounds are left as they are.
                        if (m_RowChangedSourceDT != null)
                        {
                            m_RowChangedSourceDT.RowChanged -= mailsDT_RowChanged;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ClearData", Ex);
            }
        }

        /// <summary>
        /// Order matters here: disable the grid, clear the old rows and handler, subscribe to the
        /// new table, sort, fill the window, update the header checkbox, and re-enable the grid in
        /// the finally block.
        /// </summary>
        internal void LoadConversationMails(DataTable mailsDT)
        {
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new LoadData(LoadConversationMails), new object[] { mailsDT });
                    return;
                }

                // Restarting at 0 makes the first AddRow call refresh the grid, and the
                // refresh-every-51-rows count then starts from here.
                m_UpdateTreeListViewCounter = 0;
                EnableOrDisableGridView(false);

                int NumberOfRowsAdded = 0;

                // ClearData removes the handler from the previous table first. Loading the same
                // table twice therefore leaves one subscription, not two.
                ClearData();

                m_ConversationMailsDT = mailsDT;
                // The caller's table is kept apart because SortDT replaces m_ConversationMailsDT
                // with a sorted copy. The subscription stays on the caller's table, so rows the
                // caller adds to it reach mailsDT_RowChanged, while the copy has no handler from
                // this class.
                m_RowChangedSourceDT = mailsDT;
                m_ConversationMailsDT.RowChanged += mailsDT_RowChanged;

                if (m_ConversationMailsDT != null && m_ConversationMailsDT.Rows.Count > 0)
                {
                    // Sorting comes before filling so that the window indexes refer to the sorted
                    // order.
                    SortDT();

                    m_DataTableLowerLimit = 0;
                    int r;

                    for (r = 0; r < m_ConversationMailsDT.Rows.Count; r++)
                    {
                        try
                        {
                            // With 500 rows and a limit of 110, rows 0 to 109 are added, and on
                            // the pass where r is 110 the upper bound becomes 110 and the loop
                            // stops. The count is reset to 0 so that the check after the loop does
                            // not overwrite the bound.
                            if (NumberOfRowsAdded == m_TotalNumberOfRowsToShowInTreeListView)
                            {
                                m_DataTableUpperLimit = NumberOfRowsAdded;
                                NumberOfRowsAdded = 0;
                                break;
                            }

                            // RefreshGrouping false skips the grid-full check in AddRow, and
                            // AddRowToDT false keeps the row out of the table.
                            AddRow(m_ConversationMailsDT.Rows[r], false, false, ref NumberOfRowsAdded);

                            m_UpdateTreeListViewCounter++;
                            // Example: the counter reaches 51 on the 51st row, the grid refreshes,
                            // and the counter goes back to 0. The next AddRow then sees 0 and
                            // refreshes once more.
                            if (m_UpdateTreeListViewCounter > m_RefreshGridViewAfterRows)
                            {
                                RefreshConversationView();
                                m_UpdateTreeListViewCounter = 0;
                            }
                        }
                        catch (Exception Ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "LoadConversationMails", Ex);
                        }
                    }

                    // Compares the count in m_CheckedItems, which GetRowObject has just rebuilt
                    // for the rows added, with the row count of the whole table.
                    bool HeaderCheckBoxVal = AreAllRowsChecked();
                    SetHeaderCheckBoxImage(HeaderCheckBoxVal);

                    // A table with 40 rows ends the loop with a count of 40, so the upper bound
                    // becomes 40. A later scroll down then finds the start index equal to the row
                    // count and returns.
                    if (NumberOfRowsAdded != 0)
                    {
                        m_DataTableUpperLimit = NumberOfRowsAdded;

                        //this is to fix, when data to load is less than rows limit, 
                        //then you wont receive scroll down notification.
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadConversationMails", Ex);
            }
            finally
            {
                // Runs even when the load failed part way, so the grid is never left disabled.
                EnableOrDisableGridView(true);
            }
        }

        internal delegate void SetHeaderCheckBoxImageDelegate(bool HeaderCheckBoxVal);
        internal void SetHeaderCheckBoxImage(bool HeaderCheckBoxVal)
        {
            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    m_ConversationView.superGrid_ConversationView.Invoke(new SetHeaderCheckBoxImageDelegate(SetHeaderCheckBoxImage), new object[] { HeaderCheckBoxVal });
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count > 0)
                    {
                        // If no header checkbox column was found, the index is -1, the indexer
                        // throws, and the exception is logged with no image change.
                        GridColumn headerCheckBoxCol = m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[m_HeaderCheckBoxColIndex];

                        if (HeaderCheckBoxVal)
                        {
                            headerCheckBoxCol.HeaderStyles.Default.Image = Resources.Checked_10x10;
                            headerCheckBoxCol.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;

                            // The bool is also stored in the column's Tag, so the header state can
                            // be read back from the column.
                            headerCheckBoxCol.Tag = HeaderCheckBoxVal;
                        }
                        else
                        {
                            headerCheckBoxCol.HeaderStyles.Default.Image = Resources.Unchecked_10x10;
                            headerCheckBoxCol.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;

                            headerCheckBoxCol.Tag = HeaderCheckBoxVal;
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetHeaderCheckBoxImage", Ex);
            }
        }

        /// <summary>
        /// Compares counts only, not which tags are checked. For example, 500 checked tags against
        /// a 500-row table gives true. A null table throws, which is logged, and the method returns
        /// false.
        /// </summary>
        internal bool AreAllRowsChecked()
        {
            string FunctionName = "AreAllRowsChecked";
            bool AreAllRowsChecked = false;
            try
            {
                if (m_CheckedItems.Count == m_ConversationMailsDT.Rows.Count)
                {
                    AreAllRowsChecked = true;
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, FunctionName, Ex);
            }
            finally { FunctionName = null; }

            return AreAllRowsChecked;
        }

        /// <summary>
        /// Runs only when sort columns are set and the table has rows. The sorted copy replaces
        /// m_ConversationMailsDT; if sorting fails, SortDTByColumn returns null and that null
        /// replaces the table.
        /// </summary>
        private void SortDT()
        {
            List<string> SortByColumns = null;
            try
            {
                SortByColumns = new List<string>();
                bool IsValuesToBeSorted = false;

                if (m_SortByCols != null && m_SortByCols.Count > 0 && m_ConversationMailsDT != null && m_ConversationMailsDT.Rows.Count > 0)
                {
                    if (m_SortByCols != null && m_SortByCols.Count > 0)
                    {
                        foreach (var col in m_SortByCols)
                        {
                            // IsValuesToBeSorted becomes true as soon as any column name is
                            // copied, so a non-empty m_SortByCols always leads to a sort.
                            IsValuesToBeSorted = true;
                            SortByColumns.Add(col);
                        }
                    }

                    if (IsValuesToBeSorted)
                    {
                        m_ConversationMailsDT = SortDTByColumn(m_ConversationMailsDT, SortByColumns, m_SortColSortType);
                    }
                }
            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SortDT", Ex);
            }
            finally { SortByColumns = null; }
        }

        /// <summary>
        /// Sorts on one column, for example the expression "Date DESC", and uses DataView.ToTable
        /// to copy the rows into a new table in that order. Returns null if the name is not a
        /// column or the sort fails.
        /// </summary>
        internal DataTable SortDTByColumn(DataTable dtToSort, string SortColumnName, SortDirection objSortType)
        {
            DataTable dtSortedTbl = null;
            try
            {
                DataView dvTemp = new DataView(dtToSort);
                dvTemp.Sort = SortColumnName + " " + (objSortType == SortDirection.Ascending ? "ASC" : "DESC");

                dtSortedTbl = dvTemp.ToTable();

            } catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SortDTByColumn", Ex);
            }
            finally { dtToSort = null; SortColumnName = null; }

            return dtSortedTbl;
        }

        /// <summary>
        /// Gives every listed column the same direction. An empty list leaves SortExpression null,
        /// Trim then throws, the exception is logged, and null is returned.
        /// </summary>
        internal DataTable SortDTByColumn(DataTable dtToSort, List<string> SortColumnNames, SortDirection objSortType)
        {
            DataTable dtSortedTbl = null;
            string SortedType = null;
            try
            {
                DataView dv = new DataView(dtToSort);

                if (objSortType == SortDirection.Ascending)
                {
                    SortedType = "ASC";
                }
                else
                {
                    SortedType = "DESC";
                }

                string SortExpression = null;
                foreach (var SortColumnName in SortColumnNames)
                {
                    // Builds a string such as ",a DESC,b DESC"; the Trim below removes the leading
                    // comma to give "a DESC,b DESC".
                    SortExpression = SortExpression + "," + SortColumnName + " " + SortedType;
                }
                SortExpression = SortExpression.Trim(',');

                // A DataView sort direction applies only to the column it follows, so the
                // direction is given after every column.
                dv.Sort = SortExpression;

                // ToTable builds a new table. Handlers attached to dtToSort are not carried over
                // to it.
                dtSortedTbl = dv.ToTable();

            }
            catch (Exception Ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SortDTByColumn", Ex);
            }
            finally { dtToSort = null; SortColumnNames = null; }

            return dtSortedTbl;
        }

        /// <summary>
        /// Moves the window one step in the given direction. The DataTable overload must have
        /// loaded rows and set the bounds first.
        /// </summary>
        internal void LoadConversationMails(ScrollType p_ScrollType)
        {
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new LoadRowsDelegate(LoadConversationMails), new object[] { p_ScrollType });
                    return;
                }

                int startIndex = 0;
                if (m_ConversationMailsDT != null && m_ConversationMailsDT.Rows.Count > 0)
                {
                    if (p_ScrollType == ScrollType.Down)
                    {
                        startIndex = m_DataTableUpperLimit;
                        // An upper bound at or past the row count means every row below the window
                        // is already shown. For example, with 120 rows after scrolling to an upper
                        // bound of 120 nothing more is loaded.
                        if (startIndex >= m_ConversationMailsDT.Rows.Count) { return; }
                        LoadDataOnScrollDown(startIndex);
                    }
                    else if (p_ScrollType == ScrollType.Up)
                    {
                        startIndex = m_DataTableLowerLimit;
                        // A lower bound of 0 means the window already starts at the first row.
                        if (startIndex <= 0) { return; }
                        LoadDataOnScrollUp(startIndex);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadConversationMails", ex);
            }
        }

        /// <summary>
        /// Example with 500 rows, bounds 0 and 110, and a batch of 30: rows 110 to 139 are added
        /// and the upper bound becomes 140, then 30 rows are trimmed from the top and the lower
        /// bound becomes 30. Near the end, with 120 rows, only 10 are added and only 10 are
        /// trimmed.
        /// </summary>
        private void LoadDataOnScrollDown(int StartIndex)
        {
            try
            {
                int NumberOfRowsAdded = 0;
                int NumberOfRowsRemoved = 0;

                for (int i = StartIndex; i < m_ConversationMailsDT.Rows.Count; i++)
                {
                    try
                    {
                        // The check runs before each add, so at most
                        // m_NoOfRowsToAddWhenThresholdReached rows are added. Reaching the end of
                        // the table stops the loop earlier.
                        if (NumberOfRowsAdded == m_NoOfRowsToAddWhenThresholdReached)
                        {
                            break;
                        }

                        AddRow(m_ConversationMailsDT.Rows[i], false, false, ref NumberOfRowsAdded);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "LoadDataOnScrollDown", ex);
                    }
                }

                RefreshConversationView();

                m_DataTableUpperLimit = m_DataTableUpperLimit + NumberOfRowsAdded;

                // Trims as many rows from the start of the grid as were just added, which keeps
                // the window size. Trimmed rows keep their entries in m_CheckedItems.
                RemoveRows(true, NumberOfRowsAdded, ref NumberOfRowsRemoved);
                RefreshConversationView();

                // The lower bound moves by the number of rows actually removed, which can be less
                // than the number added if the grid had fewer rows.
                m_DataTableLowerLimit = m_DataTableLowerLimit + NumberOfRowsRemoved;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadDataOnScrollDown", ex);
            }
        }

        /// <summary>
        /// Example with bounds 30 and 140: rows 29 down to 0 are added, the lower bound becomes 0,
        /// 30 rows are trimmed from the end, and the upper bound becomes 110.
        /// </summary>
        private void LoadDataOnScrollUp(int StartIndex)
        {
            try
            {
                int NumberOfRowsAdded = 0;
                int NumberOfRowsRemoved = 0;

                // Walks backwards from the row just above the window, so rows are added in falling
                // table order and the batch ends at index 0 at the latest.
                for (int i = StartIndex - 1; i >= 0; i--)
                {
                    try
                    {
                        if (NumberOfRowsAdded == m_NoOfRowsToAddWhenThresholdReached)
                        {
                            break;
                        }

                        AddRow(m_ConversationMailsDT.Rows[i], false, false, ref NumberOfRowsAdded);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "LoadDataOnScrollUp", ex);
                    }
                }

                RefreshConversationView();

                // The lower bound drops by the number of rows added, which keeps it pointing at
                // the first row shown.
                m_DataTableLowerLimit = m_DataTableLowerLimit - NumberOfRowsAdded;

                // Trims the same number of rows from the end of the grid, starting with the last
                // child of the last group.
                RemoveRows(false, NumberOfRowsAdded, ref NumberOfRowsRemoved);
                RefreshConversationView();

                // The upper bound falls by the number of rows actually removed.
                m_DataTableUpperLimit = m_DataTableUpperLimit - NumberOfRowsRemoved;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "LoadDataOnScrollUp", ex);
            }
        }

        private delegate void NoParamDelegate();
        /// <summary>
        /// Repaints the grid, re-invoking itself on the grid's thread when called from another
        /// thread. Paging, AddRow and the removal methods call this after changing rows.
        /// </summary>
        internal void RefreshConversationView()
        {
            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    m_ConversationView.superGrid_ConversationView.Invoke(new NoParamDelegate(RefreshConversationView));
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView != null)
                    {
                        m_ConversationView.superGrid_ConversationView.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RefreshConversationView", ex);
            }
        }

        /// <summary>
        /// Reacts only to DataRowAction.Add, which is raised when a new row is added to the
        /// subscribed table. Changes, deletes and commits are ignored.
        /// </summary>
        private void mailsDT_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            try
            {
                int NumberOfRowsAdded = 0;
                if (e.Action == DataRowAction.Add)
                {
                    // RefreshGrouping true makes AddRow drop the row once the grid holds a full
                    // window and makes the row count toward the periodic refresh. These adds do
                    // not move m_DataTableUpperLimit.
                    AddRow(e.Row, true, false, ref NumberOfRowsAdded);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "mailsDT_RowChanged", ex);
            }
        }

        private delegate bool RowAdded(DataRow row, bool RefreshGrouping, bool AddRowToDT, ref int NumberOfRowsAdded);
        /// <summary>
        /// Converts one DataRow into a GridRow and appends it, adding 1 to NumberOfRowsAdded.
        /// Returns true when the row was added or skipped on purpose, and false only when an
        /// exception was logged.
        /// </summary>
        internal bool AddRow(DataRow row, bool RefreshGrouping, bool AddRowToDT, ref int NumberOfRowsAdded)
        {
            bool IsLoadCompleted = false;
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    // A ref parameter cannot pass through Invoke directly, so the count goes in
                    // the argument array and is read back from slot 3 after the UI-thread call has
                    // updated it.
                    object[] args = new object[] { row, RefreshGrouping, AddRowToDT, NumberOfRowsAdded };
                    IsLoadCompleted = (bool)m_ConversationView.Invoke(new RowAdded(AddRow), args);
                    NumberOfRowsAdded = (int)args[3];
                    return IsLoadCompleted;
                }

                lock (m_objAddRowLock)
                {
                    // With AddRowToDT true and a full window, the row goes into
                    // m_ConversationMailsDT instead of the grid. With a window that is not full,
                    // the code falls through and the row goes into the grid only.
                    if (AddRowToDT)
                    {
                        //add to datatable will be false mostly- since we want to add mails starting from index 110.
                        if (m_TotalNumberOfRowsToShowInTreeListView == GetTotalRowsCount())
                        {
                            try
                            {
                                // A row that already belongs to another table makes Rows.Add
                                // throw. That exception is logged here and the method still
                                // returns true.
                                m_ConversationMailsDT.Rows.Add(row);
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "AddRow", ex);
                            }
                            return true;
                        }
                    }
                    else
                    {
                        // Rows pushed in through RowChanged stop here once the grid is full. Paging
                        // callers pass RefreshGrouping false, add past the cap, and then trim the
                        // same number of rows with RemoveRows.
                        if (RefreshGrouping && m_TotalNumberOfRowsToShowInTreeListView == GetTotalRowsCount()) { return true; }
                    }

                    // GetRowObject also updates m_CheckedItems for this row's tag.
                    GridRow objRowToAdd = GetRowObject(row);

                    m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Add(objRowToAdd);
                    NumberOfRowsAdded++;
                    IsLoadCompleted = true;

                    // Only rows arriving through RowChanged increase the counter here; the initial
                    // load increases it itself after each call.
                    if (RefreshGrouping) { m_UpdateTreeListViewCounter++; }
                    // A counter of 0 means the row is refreshed into view at once. That happens
                    // for the first row of a load, for the row after each periodic reset, and
                    // whenever the counter is 0 during paging.
                    if (m_UpdateTreeListViewCounter == 0)
                    {
                        RefreshConversationView();
                    }
                    else if (RefreshGrouping && m_UpdateTreeListViewCounter > m_RefreshGridViewAfterRows)
                    {
                        // Example for rows arriving through RowChanged: the 51st such row pushes
                        // the counter past 50, the grid refreshes, and the counter restarts.
                        RefreshConversationView();
                        m_UpdateTreeListViewCounter = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddRow", ex);
            }

            return IsLoadCompleted;
        }

        /// <summary>
        /// Counts the data rows by summing the child rows of each top-level group. Groups hidden
        /// because they became empty add 0, and a top-level row that is not a GridGroup throws, so
        /// the partial sum is returned after logging.
        /// </summary>
        internal int GetTotalRowsCount()
        {
            int TotalRowsCount = 0;
            try
            {
                for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                {
                    TotalRowsCount = TotalRowsCount + ((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows.Count;
                    
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTotalRowsCount", ex);
            }

            return TotalRowsCount;
        }

        #endregion

        #region Add Properties

        /// <summary>
        /// adds columns to m_treeList View control.
        /// </summary>
        /// <param name="p_dtColumns"></param>
        internal void AddColumns(DataTable p_dtColumns)
        {
            try
            {
                // Needs a schema table with at least one column and an existing grid; otherwise
                // nothing is set up.
                if (p_dtColumns != null && p_dtColumns.Columns.Count > 0 && m_ConversationView.superGrid_ConversationView != null)
                {
                    // Builds the columns only while the grid has none. ClearData keeps the
                    // columns, so a later call, even one with a different schema, changes nothing.
                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count <= 0)
                    {
                        // The name-to-position map is rebuilt from scratch, so it holds only this
                        // schema's columns.
                        m_ColumnNameAndColIndex = new Dictionary<string, int>();
                        for (int i = 0; i < p_dtColumns.Columns.Count; i++)
                        {
                            try
                            {
                                //check if the column needs to be shown or hiden
                                bool Visible = ShowColumn(p_dtColumns.Columns[i].ColumnName);
                                Image ColumnImage = GetColumnImage(p_dtColumns.Columns[i].ColumnName);

                                // The caption is used as the header text, and the column name is
                                // used when the caption is empty.
                                string HeaderText = p_dtColumns.Columns[i].Caption;
                                if (string.IsNullOrEmpty(HeaderText))
                                {
                                    HeaderText = p_dtColumns.Columns[i].ColumnName;
                                }

                                // Boolean columns become checkbox columns with empty header text.
                                // Any header text they show comes from ChangeLanguage, or an image
                                // from GetColumnImage.
                                if (p_dtColumns.Columns[i].DataType == typeof(bool))
                                {
                                    addColToTreeListView(p_dtColumns.Columns[i].ColumnName, "", ConversationView.ColumnType.CheckBox, ColumnImage, Visible);
                                }
                                else if (p_dtColumns.Columns[i].DataType == typeof(byte[]))
                                {
                                    addColToTreeListView(p_dtColumns.Columns[i].ColumnName, HeaderText, ConversationView.ColumnType.Image, ColumnImage, Visible);
                                }
                                else if (p_dtColumns.Columns[i].DataType == typeof(DateTime))
                                {
                                    addColToTreeListView(p_dtColumns.Columns[i].ColumnName, HeaderText, ConversationView.ColumnType.DateTime, ColumnImage, Visible);
                                }
                                else if (p_dtColumns.Columns[i].DataType == typeof(double))
                                {
                                    addColToTreeListView(p_dtColumns.Columns[i].ColumnName, HeaderText, ConversationView.ColumnType.Double, ColumnImage, Visible);
                                }
                                else
                                {   //add other than bool and image columns, using add_col func
                                    // Every type not handled above, including integers and
                                    // strings, becomes a string column.
                                    addColToTreeListView(p_dtColumns.Columns[i].ColumnName, HeaderText, ConversationView.ColumnType.String, ColumnImage, Visible);
                                }
                                // Index i is the column's position in the schema table. Because
                                // columns are added in this same order, it is also the grid column
                                // position and the cell position used by GetRowObject.
                                SaveTagColIndex(p_dtColumns.Columns[i].ColumnName, i);
                                SaveIndexOfGroupByColsAndSortByCols(p_dtColumns.Columns[i].ColumnName, i);
                                SaveHeaderCheckBoxColIndex(p_dtColumns.Columns[i].ColumnName, i);
                                SaveColumnNameAndColIndex(p_dtColumns.Columns[i].ColumnName, i);

                                // This position later tells GetRowObject which boolean cell sets
                                // GridRow.Checked.
                                if (m_SelectColumnName == p_dtColumns.Columns[i].ColumnName)
                                {
                                    m_SelectColumnNameIndex = i;
                                }
                            }
                            catch (Exception ex)
                            {
                                m_objLogFile.LogError(CLASS_NAME, "AddColumns", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddColumns", ex);
            }
        }

        /// <summary>
        /// The first index recorded for a name is kept, and a repeated name is ignored.
        /// </summary>
        private void SaveColumnNameAndColIndex(string ColumnName, int index)
        {
            try
            {
                if (m_ColumnNameAndColIndex != null && !m_ColumnNameAndColIndex.ContainsKey(ColumnName))
                {
                    m_ColumnNameAndColIndex.Add(ColumnName, index);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveColumnNameAndColIndex", ex);
            }
        }

        /// <summary>
        /// Records the position of the column whose values become row tags.
        /// </summary>
        private void SaveTagColIndex(string ColumnName, int index)
        {
            try
            {
                if (m_TagColumnName == ColumnName)
                {
                    m_TagColIndex = index;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveTagColIndex", ex);
            }
        }

        /// <summary>
        /// A name in both lists is recorded in both maps. A repeated call for the same name
        /// overwrites the stored index.
        /// </summary>
        private void SaveIndexOfGroupByColsAndSortByCols(string ColumnName, int index)
        {
            try
            {
                if (m_GroupByCols != null && m_GroupByCols.Count > 0 && m_GroupByCols.Contains(ColumnName))
                {
                    if (!m_GroupByColNamesAndIndex.ContainsKey(ColumnName))
                    {
                        m_GroupByColNamesAndIndex.Add(ColumnName, index);
                    }
                    else
                    {
                        m_GroupByColNamesAndIndex[ColumnName] = index;
                    }
                }

                if (m_SortByCols != null && m_SortByCols.Count > 0 && m_SortByCols.Contains(ColumnName))
                {
                    if (!m_SortByColNamesAndIndex.ContainsKey(ColumnName))
                    {
                        m_SortByColNamesAndIndex.Add(ColumnName, index);
                    }
                    else
                    {
                        m_SortByColNamesAndIndex[ColumnName] = index;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SaveIndexOfGroupByColsAndSortByCols", ex);
            }
        }

        /// <summary>
        /// An explicit entry in m_HeaderColumnImages wins. Otherwise the select column gets the
        /// unchecked image and all other columns get null, meaning no header image.
        /// </summary>
        private Image GetColumnImage(string ColumnName)
        {
            Image ColumnImage = null;
            try
            {
                if (m_HeaderColumnImages != null && m_HeaderColumnImages.Count > 0 && m_HeaderColumnImages.ContainsKey(ColumnName))
                {
                    ColumnImage = m_HeaderColumnImages[ColumnName];
                }

                if (ColumnImage == null && ColumnName == m_SelectColumnName)
                {
                    ColumnImage = Resources.Unchecked_10x10;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetColumnImage", ex);
            }
            return ColumnImage;
        }

        /// <summary>
        /// Returns false for names listed in m_ColumnsNamesToHide and true for every other name,
        /// including when the list is null or empty.
        /// </summary>
        private bool ShowColumn(string ColumnName)
        {
            bool ShowThisCol = false;
            try
            {
                if (m_ColumnsNamesToHide != null && m_ColumnsNamesToHide.Count > 0 && m_ColumnsNamesToHide.Contains(ColumnName))
                {
                    ShowThisCol = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowColumn", ex);
            }
            return !ShowThisCol;
        }

        private void addColToTreeListView(string p_ColName, string p_ColText, ConversationView.ColumnType p_ColType, Image ColumnImage, bool Visible)
        {

            GridColumn _col = null;
            try
            {
                // Each column type gets its own GridColumn setup. A ColumnType value without a
                // case leaves _col null, so no column is added and the group and sort steps below
                // are skipped.
                switch (p_ColType)
                {
                    case ConversationView.ColumnType.String:
                        _col = new GridColumn();
                        _col.DataType = typeof(string);
                        _col.Name = p_ColName;
                        _col.Visible = Visible;

                        _col.HeaderStyles.Default.Image = ColumnImage;//here only make sure that image is not added to columns whose type is image.
                        _col.AutoSizeMode = ColumnAutoSizeMode.Fill;
                        _col.ReadOnly = true;
                        _col.CellStyles.Default.Alignment = Alignment.MiddleCenter;

                        // With a header image the text is cleared and the image is centred, so the
                        // header shows the image alone.
                        if (ColumnImage != null)
                        {
                            _col.HeaderText = "";
                            _col.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;
                        }
                        else
                        {
                            _col.HeaderText = p_ColText;
                        }

                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Add(_col);
                        break;
                    case ConversationView.ColumnType.CheckBox:
                        _col = new GridColumn();
                        // The checkbox column is typed as string and kept editable, 40 pixels
                        // wide, and excluded from sorting. GetRowObject clears the select column's
                        // cell value, so its check state shows only through the row checkbox.
                        _col.DataType = typeof(string);
                        _col.Name = p_ColName;
                        _col.HeaderStyles.Default.Image = ColumnImage;
                        _col.Width = 40;
                        _col.ResizeMode = ColumnResizeMode.ResizeRows;
                        _col.ReadOnly = false;
                        _col.ColumnSortMode = ColumnSortMode.None;
                        _col.Visible = Visible;
                        if (ColumnImage != null)
                        {
                            _col.HeaderText = "";
                            _col.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;
                        }
                        else
                        {
                            _col.HeaderText = p_ColText;
                        }

                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Add(_col);
                        break;
                    case ConversationView.ColumnType.Image:

                        _col = new GridColumn();
                        // The grid creates the editor from EditorType and passes EditorParams to
                        // its constructor. The two values must therefore match
                        // MyGridImageEditControl's (ImageList, ImageSizeMode) constructor.
                        _col.EditorType = typeof(MyGridImageEditControl);

                        _col.EditorParams = new object[] { m_imgList, ImageSizeMode.Zoom };

                        _col.Name = p_ColName;
                        _col.Visible = Visible;
                        // Image columns are fixed at 22 pixels wide and read-only.
                        _col.Width = 22;
                        _col.ResizeMode = ColumnResizeMode.ResizeRows;
                        _col.ReadOnly = true;
                        _col.HeaderStyles.Default.Image = ColumnImage;
                        if (ColumnImage != null) 
                        {
                            _col.HeaderText = "";
                            _col.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;
                        }
                        else
                        {
                            _col.HeaderText = p_ColText;
                        }
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Add(_col);
                        break;
                    // No DataType is set for date columns, so the cells keep the DateTime values
                    // that GetRowObject passes in.
                    case ConversationView.ColumnType.DateTime:
                        _col = new GridColumn();
                        _col.Name = p_ColName;
                        _col.HeaderText = p_ColText;
                        _col.Visible = Visible;
                        _col.AutoSizeMode = ColumnAutoSizeMode.Fill;
                        _col.HeaderStyles.Default.Image = ColumnImage;
                        _col.ReadOnly = true;
                        if (ColumnImage != null)
                        {
                            _col.HeaderText = "";
                            _col.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;
                        }
                        else
                        {
                            _col.HeaderText = p_ColText;
                        }
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Add(_col);
                        break;
                    case ConversationView.ColumnType.Double:
                        _col = new GridColumn();
                        _col.DataType = typeof(double);
                        _col.Name = p_ColName;
                        _col.Visible = Visible;
                        _col.HeaderStyles.Default.Image = ColumnImage;
                        _col.AutoSizeMode = ColumnAutoSizeMode.Fill;
                        _col.ReadOnly = true;
                        _col.CellStyles.Default.Alignment = Alignment.MiddleCenter;

                        if (ColumnImage != null)
                        {
                            _col.HeaderText = "";
                            _col.HeaderStyles.Default.ImageAlignment = Alignment.MiddleCenter;
                        }
                        else
                        {
                            _col.HeaderText = p_ColText;
                        }

                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Add(_col);
                        break;
                }

                // A column can be both a group column and a sort column; each check adds it to the
                // matching grid collection.
                bool IsGroupByCol = IsGroupByColumn(p_ColName);
                if (IsGroupByCol && _col != null)
                {
                    _col.GroupDirection = m_GroupsSortType;
                    m_ConversationView.superGrid_ConversationView.PrimaryGrid.GroupColumns.Add(_col);
                }

                bool IsSortByCol = IsSortByColumn(p_ColName);
                if (IsSortByCol && _col != null)
                {
                    m_ConversationView.superGrid_ConversationView.PrimaryGrid.SortColumns.Add(_col);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "addColToTreeListView", ex);
            }
        }

        private bool IsGroupByColumn(string ColumnName)
        {
            bool IsGroupByCol = false;
            try
            {
                if (m_GroupByCols != null && m_GroupByCols.Count > 0 && m_GroupByCols.Contains(ColumnName))
                {
                    IsGroupByCol = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsGroupByColumn", ex);
            }
            return IsGroupByCol;
        }

        private bool IsSortByColumn(string ColumnName)
        {
            bool IsSortByCol = false;
            try
            {
                if (m_SortByCols != null && m_SortByCols.Count > 0 && m_SortByCols.Contains(ColumnName))
                {
                    IsSortByCol = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "IsSortByColumn", ex);
            }
            return IsSortByCol;
        }

       /// <summary>
        /// <para>Add each data row as a GridRow</para>
        /// <para>and add each cell in each GridRow</para>
       /// </summary>
       /// <param name="p_dataRow"></param>
        private GridRow GetRowObject(DataRow p_dataRow)
        {
            GridRow objGridRow = null;
            bool IsSelectColAdded = false;
            try
            {
                objGridRow = new GridRow();
                // Starts at -1 and is incremented before use, so i equals the position of the
                // value in ItemArray, which is the column position recorded by AddColumns.
                int i = -1;
                if (p_dataRow != null)
                {
                    // Assumes the row's column order matches the schema given to AddColumns;
                    // otherwise cells land under the wrong headers.
                    foreach (var cellValue in p_dataRow.ItemArray)
                    {
                        try
                        {
                            i++;
                            // The tag value is copied to the row's Tag before the type switch, so
                            // the tag cell itself is still added like any other cell.
                            if (m_TagColIndex == i)
                            {
                                objGridRow.Tag = cellValue;
                            }

                            // A missing value arrives as DBNull, whose type name matches no case,
                            // so it falls to the default and the cell holds DBNull.Value.
                            switch (cellValue.GetType().Name) //needed here since, cell type may vary for the same column
                            {
                                case "Byte[]":
                                    // Bytes that cannot be read as an image give a null image and
                                    // a cell showing nothing.
                                    Image image = GetImageFromByteArray((byte[])cellValue);
                                    objGridRow.Cells.Add(new GridCell(image));
                                    break;
                                case "Image":
                                    objGridRow.Cells.Add(new GridCell(cellValue));
                                    break;
                                case "Boolean":
                                    if (Convert.ToBoolean(cellValue))
                                    {
                                        objGridRow.Cells.Add(new GridCell(true));
                                    }
                                    else
                                    {
                                        objGridRow.Cells.Add(new GridCell(false));
                                    }

                                    // Only the select column's boolean sets the row's Checked
                                    // state. Other boolean columns produce cells only.
                                    if (i == m_SelectColumnNameIndex)
                                    {
                                        objGridRow.Checked = Convert.ToBoolean(cellValue);
                                        IsSelectColAdded = true;
                                    }
                                    break;
                                default:
                                    objGridRow.Cells.Add(new GridCell(cellValue));
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            // Adds a null cell in place of a value that could not be converted, so
                            // the cells after it keep their column positions.
                            objGridRow.Cells.Add(new GridCell(null));
                        }
                    }

                    
                    {
                        //keep track of checked items
                        if (IsSelectColAdded)
                        {
                            // Reads back the value just stored in the select column's cell. The
                            // cell is then emptied, and m_CheckedItems is updated for the row's
                            // tag.
                            GridCell checkBoxGridCell = objGridRow.Cells[m_SelectColumnNameIndex];
                            bool CheckBoxVal = Convert.ToBoolean((object)checkBoxGridCell.Value);
                            checkBoxGridCell.Value = null; //do not show checkbox in cell just show as header.
                            if (CheckBoxVal)
                            {
                                // A true value adds the tag once, and a false value removes it.
                                // Rebuilding a row that was paged out therefore brings
                                // m_CheckedItems back in line with the table value.
                                AddOrRemoveCheckedItemsEntry(objGridRow.Tag, true);
                            }
                            else
                            {
                                AddOrRemoveCheckedItemsEntry(objGridRow.Tag, false);
                            }
                        }
                    }
                }
                else
                {
                    // A null row still returns an empty GridRow, which AddRow then adds to the
                    // grid.
                    m_objLogFile.LogError(CLASS_NAME, "GetRowObject", "dataRow object is null.");
                }
            }
            catch (Exception ex) 
            {
                if (ex.GetType() == typeof(IndexOutOfRangeException) || ex.GetType() == typeof(ArgumentOutOfRangeException))
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetRowObject", (Exception)ex);
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetRowObject", ex);
                }
            }
            finally
            {
                p_dataRow = null;
            }
            return objGridRow;
        }

        /// <summary>
        /// ArrayList.Contains and Remove compare with Equals, so the list never holds two equal
        /// tags, and removing an absent tag does nothing.
        /// </summary>
        internal void AddOrRemoveCheckedItemsEntry(object TagValue, bool Add)
        {
            try
            {
                if (Add)
                {
                    if (!m_CheckedItems.Contains(TagValue))
                    {
                        m_CheckedItems.Add(TagValue);
                    }
                }
                else
                {
                    if (m_CheckedItems.Contains(TagValue))
                    {
                        m_CheckedItems.Remove(TagValue);
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "AddOrRemoveCheckedItemsEntry", ex);
            }
        }

        /// <summary>
        /// Stores the tag of the focused row for RemoveCurrentSelectedRow and
        /// GetCurrentSelectedItem.
        /// </summary>
        internal void SaveCurrentlySelectedItem(object TagVal)
        {
            m_CurrentlySelectedItem = TagVal;    
        }

        private Image GetImageFromByteArray(byte[] imageBytes)
        {
            Image ImageVal = null;
            try
            {
                // The stream is not disposed: GDI+ needs the stream behind an Image made by
                // FromStream to stay open while the Image is used. Invalid data throws, the
                // exception is logged, and the method returns null.
                MemoryStream memStream = new MemoryStream(imageBytes);
                ImageVal = Image.FromStream(memStream);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetImageFromByteArray", ex);
            }
            return ImageVal;
        }

        /// <summary>
        /// Uses grid column order. A negative index returns null with a log entry, and an index
        /// past the last column throws, which is logged, and returns null.
        /// </summary>
        internal string GetColumnNameFromIndex(int index)
        {
            string ColName = null;
            try
            {
                if (index < 0)
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetColumnNameFromIndex", "index is less than 0.");
                    return null;
                }

                if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count > 0)
                {
                    ColName = m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[index].Name;
                }
                else
                {
                    m_objLogFile.LogError(CLASS_NAME, "GetColumnNameFromIndex", "there are no columns in treeListView.");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetColumnNameFromIndex", ex);
            }

            return ColName;
        }

        private delegate object GetCellValDelegate(object TagValue, string ColName);
        /// <summary>
        /// Returns the value in the named column of the first row whose Tag is the given object, or
        /// null when the row, the column or the cell cannot be found. Each failure is logged,
        /// except a row that is not found.
        /// </summary>
        internal object GetCellValue(object TagValue, string ColName)
        {
            object CellValue = null;
            bool ValueFound = false;
            int ColumnIndex = -1;
            try
            {
                if (m_ConversationView != null)
                {
                    if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                    {
                        CellValue = m_ConversationView.superGrid_ConversationView.Invoke(new GetCellValDelegate(GetCellValue), new object[] { TagValue, ColName });
                    }
                    else
                    {
                        if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                        {
                            if (!string.IsNullOrEmpty(ColName))
                            {
                                ColumnIndex = GetColumnIndex(ColName);//since, displayindex is not matching the order in which columns are added, so find index from hash table.

                                if (ColumnIndex != -1)
                                {
                                    for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                                    {
                                        if (ValueFound) { break; }

                                        GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];
                                        if ((object)group != null)
                                        {
                                            for (int j = 0; j < group.Rows.Count; j++)
                                            {
                                                // == on two object references compares identity, so
                                                // the caller must pass the exact instance stored in
                                                // the row's Tag. A separately boxed number, or an
                                                // equal but distinct string, does not match.
                                                if (TagValue == ((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag)
                                                {
                                                    // j indexes the group's own rows, so the cell is
                                                    // read from within the group that holds the match.
                                                    GridCell cell = group.GetCell(j, ColumnIndex);
                                                    if ((object)cell != null)
                                                    {
                                                        CellValue = cell.Value;
                                                    }
                                                    else
                                                    {
                                                        CellValue = null;
                                                        m_objLogFile.LogError(CLASS_NAME, "GetCellValue", "unable to get cell for ColumnIndex:" + ColumnIndex.ToString());
                                                    }
                                                    ValueFound = true;
                                                    break;
                                                }

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    m_objLogFile.LogError(CLASS_NAME, "GetCellValue", "Unable to find column named: '" + ColName + "'");
                                }
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, "GetCellValue", "column name is null.");
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "GetCellValue", "there are no rows.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCellValue", ex);
            }

            return CellValue;
        }

        /// <summary>
        /// Looks up the first row whose Tag is the same instance as TagValue and returns a
        /// name-to-value map for the requested columns. If no row matches, the map is empty.
        /// </summary>
        internal Dictionary<string, object> GetCellValues(object TagValue, List<string> ColNames)
        {
            object CellValue = null;
            bool ValueFound = false;
            Dictionary<string, object> dictCellValues = new Dictionary<string, object>();
            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    // Uses a Func delegate so that the dictionary built on the UI thread comes
                    // back as Invoke's result.
                    dictCellValues = (Dictionary<string, object>)m_ConversationView.superGrid_ConversationView.Invoke(new Func<object, List<string>, Dictionary<string, object>>(GetCellValues), new object[] { TagValue, ColNames });
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                        {
                            if (ValueFound) { break; }

                            GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                            for (int j = 0; j < group.Rows.Count; j++)
                            {
                                if (ValueFound) { break; }

                                if (TagValue == ((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag)
                                {
                                    ValueFound = true;

                                    int ColumnIndex;
                                    GridCell cell;
                                    // Names are handled in list order. For example, ["Subject",
                                    // "Unknown", "From"] returns only Subject, because the unknown
                                    // name ends the loop.
                                    foreach (string ColName in ColNames)
                                    {
                                        CellValue = null;

                                        ColumnIndex = GetColumnIndex(ColName);
                                        if (ColumnIndex == -1)
                                        {
                                            break;
                                        }
                                        try
                                        {
                                            cell = group.GetCell(j, ColumnIndex);
                                            CellValue = cell.Value;
                                        } catch (Exception Ex) { m_objLogFile.LogError(CLASS_NAME, "GetCellValues", "foreach", Ex); }

                                        // A repeated name also ends the loop, so names after the
                                        // repeat are skipped.
                                        if (dictCellValues.ContainsKey(ColName)) { break; }
                                        dictCellValues.Add(ColName, CellValue);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "GetCellValues", "there are no rows.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetCellValues", ex);
            }

            return dictCellValues;
        }

        /// <summary>
        /// Returns the schema position recorded by AddColumns, or -1 for a name that was never
        /// recorded.
        /// </summary>
        private int GetColumnIndex(string columnName)
        {
            int ColumnIndex = -1;
            try
            {
                if (m_ColumnNameAndColIndex != null && m_ColumnNameAndColIndex.Count > 0 && m_ColumnNameAndColIndex.ContainsKey(columnName))
                {
                    ColumnIndex = m_ColumnNameAndColIndex[columnName];
                }
                return ColumnIndex;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetColumnIndex", ex);
            }
            return ColumnIndex;
        }

        private delegate void SetCellValDelegate(int RowIndex, string ColumnName, object Val);
        private delegate void SetCellValueDelegate(object TagValue, string ColumnName, object value);
        /// <summary>
        /// Writes a value into the named column of the first row whose Tag is the same instance as
        /// TagValue. If no row matches, nothing changes and nothing is logged.
        /// </summary>
        internal void SetCellValue(object TagValue, string ColumnName, object value)
        {
            int ColumnIndex = -1;
            bool ValueFound = false;
            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    m_ConversationView.superGrid_ConversationView.Invoke(new SetCellValueDelegate(SetCellValue), new object[] { TagValue, ColumnName, value });
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(ColumnName))
                        {
                            if (m_ColumnNameAndColIndex != null && m_ColumnNameAndColIndex.Count > 0 && m_ColumnNameAndColIndex.ContainsKey(ColumnName))
                            {
                                ColumnIndex = m_ColumnNameAndColIndex[ColumnName];
                            }

                            if (ColumnIndex != -1)
                            {
                                for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                                {
                                    if (ValueFound) { break; }

                                    GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                                        for (int j = 0; j < group.Rows.Count; j++)
                                        {
                                            // Identity comparison, as in GetCellValue: only the
                                            // same object that is stored in the Tag matches.
                                            if (TagValue == group.Rows[j].Tag)
                                            {
                                                GridCell cell = group.GetCell(j, ColumnIndex);

                                                cell.Value = value;
                                                ValueFound = true;
                                                break;
                                            }
                                        }
                                 }
                            }
                            else
                            {
                                m_objLogFile.LogError(CLASS_NAME, "SetCellValue", "Unable to find column named: '" + ColumnName + "'");
                            }
                        }
                        else
                        {
                            m_objLogFile.LogError(CLASS_NAME, "SetCellValue", "column name is null.");
                        }
                    }
                    else
                    {
                        m_objLogFile.LogError(CLASS_NAME, "SetCellValue", "there are no rows.");
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetCellValue", ex);
            }
        }

        private delegate void EnableOrDisableTreeListViewDelegate(bool Enable);
        /// <summary>
        /// LoadConversationMails uses this to block user input while the grid is being refilled.
        /// </summary>
        internal void EnableOrDisableGridView(bool Enabled)
        {
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new EnableOrDisableTreeListViewDelegate(EnableOrDisableGridView), new object[] { Enabled });
                }
                else
                {
                    m_ConversationView.superGrid_ConversationView.Enabled = Enabled;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "DisableTreeListView", ex);
            }
        }

        internal ArrayList GetAllSelectedItems()
        {
            ArrayList selectedEmails = null;
            try
            {
                // ArrayList.Clone makes a shallow copy: callers can change the returned list
                // without touching m_CheckedItems, but the tag objects are shared.
                selectedEmails = (ArrayList)m_CheckedItems.Clone();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetAllSelectedItems", ex);
            }

            return selectedEmails;
        }

        private delegate bool RemoveRowByIndexDelegate(object objTagValue);
        /// <summary>
        /// Deletes the first row whose Tag is the same instance as TagValue and unchecks that tag.
        /// Returns true only when a row was removed. The window bounds are not changed.
        /// </summary>
        internal bool RemoveRow(object TagValue)
        {
            bool RowRemoved = false;
            bool Removed = false;
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    Removed = (bool)m_ConversationView.Invoke(new RemoveRowByIndexDelegate(RemoveRow), new object[] { TagValue });
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                        {
                            if (RowRemoved) { break; }

                            GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                            for (int j = 0; j < group.Rows.Count; j++)
                            {
                                if (((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag == TagValue)
                                {
                                    AddOrRemoveCheckedItemsEntry(((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag, false);
                                    group.Rows.RemoveAt(j);

                                    // Purged right after the RemoveAt so that the row is gone from
                                    // the group before the group's row count is checked.
                                    group.PurgeDeletedRows();

                                    Removed = true;
                                    // An emptied group is hidden rather than removed, so
                                    // GetTotalRowsCount counts it as 0 and its header no longer
                                    // shows.
                                    if (group.Rows.Count == 0)
                                    {
                                        group.Visible = false;
                                        RefreshConversationView();
                                    }
                                    RowRemoved = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveRow", ex);
            }
            return Removed;
        }

        private delegate int RemoveRowDelegate();
        private delegate void RemoveRowsByTagValuesDelegate(ArrayList objTagValue);
        /// <summary>
        /// Deletes every row whose tag is in the list and unchecks those tags. ArrayList.Contains
        /// uses Equals here, so unlike RemoveRow, an equal but distinct tag object also matches.
        /// </summary>
        internal void RemoveRows(ArrayList TagValues)
        {
            bool IsGroupRemoved = false;
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new RemoveRowsByTagValuesDelegate(RemoveRows), new object[] { TagValues });
                }
                else
                {
                    if (TagValues != null && TagValues.Count > 0 && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                    {
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                        {
                            GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                            for (int j = 0; j < group.Rows.Count; j++)
                            {
                                try
                                {
                                    if (TagValues.Contains(group.Rows[j].Tag))
                                    {
                                        AddOrRemoveCheckedItemsEntry(group.Rows[j].Tag, false);
                                        group.Rows.RemoveAt(j);
                                        IsGroupRemoved = true;
                                    }
                                }
                                catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "RemoveRows", "inner for ", ex); }
                            }

                            if (IsGroupRemoved)
                            {
                                // Deleted rows are purged once per group, after the scan of that
                                // group.
                                group.PurgeDeletedRows();
                            }

                            // Groups left without rows are hidden and the grid is refreshed.
                            if (group.Rows.Count == 0)
                            {
                                group.Visible = false;
                                RefreshConversationView();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveRows", ex);
            }
        }

        private delegate void RemoveRowsDelegate(bool p_RemoveFromStart, int p_HowManyRowsToRemove, ref int p_NumberOfRowsRemoved);
        /// <summary>
        /// Paging helper that removes up to p_HowManyRowsToRemove data rows from the start or the
        /// end of the grid and reports in NumberOfRowsRemoved how many it removed. Checked entries
        /// and window bounds are left for the caller to handle.
        /// </summary>
        private void RemoveRows(bool p_RemoveFromStart, int p_HowManyRowsToRemove, ref int NumberOfRowsRemoved)
        {
            bool RemovalComplete = false;
            bool IsGroupRemoved = false;

            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    // As in AddRow, the ref count travels in the argument array and is read back
                    // from slot 2 after the UI-thread call.
                    object[] args = new object[] { p_RemoveFromStart, p_HowManyRowsToRemove, NumberOfRowsRemoved };
                    m_ConversationView.superGrid_ConversationView.Invoke(new RemoveRowsDelegate(RemoveRows), args);
                    NumberOfRowsRemoved = (int)args[2];
                }
                else
                {
                    if (m_ConversationView.superGrid_ConversationView != null && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count > 0)
                    {
                        if (p_RemoveFromStart)
                        {
                            for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                            {
                                if (RemovalComplete) { break; }

                                IsGroupRemoved = false;
                                GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                                for (int j = 0; j < group.Rows.Count; j++)
                                {
                                    try
                                    {
                                        // The limit is checked before each removal, so exactly the
                                        // requested number is removed when enough rows exist. A
                                        // request of 0 removes nothing.
                                        if (NumberOfRowsRemoved == p_HowManyRowsToRemove)
                                        {
                                            RemovalComplete = true;
                                            break;
                                        }
                                        group.Rows.RemoveAt(j);
                                        IsGroupRemoved = true;
                                        NumberOfRowsRemoved++;
                                    }
                                    catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "RemoveRows", "while removing rows from start ", ex); }
                                }

                                if (IsGroupRemoved)
                                {
                                    group.PurgeDeletedRows();
                                }

                                // On this path, groups emptied from the top are hidden, and a
                                // refresh follows each one.
                                if (group.Rows.Count == 0)
                                {
                                    group.Visible = false;
                                    RefreshConversationView();
                                }
                            }
                        }
                        else
                        {
                            // Walks the top-level rows from the last one backwards and, inside
                            // each group, the child rows from the last one, so the rows removed
                            // are the ones at the bottom of the grid.
                            for (int i = m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i > 0; i--)
                            {
                                if (RemovalComplete) { break; }

                                IsGroupRemoved = false;
                                // Top-level rows that are not GridGroups are skipped on this path
                                // instead of being cast.
                                if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i-1].GetType() == typeof(GridGroup))
                                {
                                    GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i - 1];

                                    for (int j = group.Rows.Count; j > 0; j--)
                                    {
                                        try
                                        {
                                            if (NumberOfRowsRemoved == p_HowManyRowsToRemove)
                                            {
                                                RemovalComplete = true;
                                                break;
                                            }

                                            group.Rows.RemoveAt(j - 1);
                                            IsGroupRemoved = true;
                                            NumberOfRowsRemoved++;
                                        }
                                        catch (Exception ex) { m_objLogFile.LogError(CLASS_NAME, "RemoveRows", "while removing rows from end ", ex); }
                                    }

                                    if (IsGroupRemoved)
                                    {
                                        group.PurgeDeletedRows();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveRows", ex);
            }
        }

        private delegate void LoadRowsDelegate(ScrollType p_ScrollType);
        /// <summary>
        /// Direction for LoadConversationMails(ScrollType): Down loads rows after the window and Up
        /// loads rows before it.
        /// </summary>
        internal enum ScrollType
        {
            Up = 0,
            Down = 1
        }

        /// <summary>
        /// Removes the first row whose Tag is the same instance as m_CurrentlySelectedItem,
        /// unchecks it, and hides its group if the group becomes empty. m_CurrentlySelectedItem
        /// itself is left unchanged.
        /// </summary>
        internal void RemoveCurrentSelectedRow()
        {
            bool RowRemoved = false;
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new NoParamDelegate(RemoveCurrentSelectedRow));
                }
                else
                {
                    for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows.Count; i++)
                    {
                        if (RowRemoved) { break; }

                        GridGroup group = (GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i];

                        for (int j = 0; j < group.Rows.Count; j++)
                        {
                            if (((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag == m_CurrentlySelectedItem)
                            {
                                AddOrRemoveCheckedItemsEntry(((GridGroup)m_ConversationView.superGrid_ConversationView.PrimaryGrid.Rows[i]).Rows[j].Tag, false);
                                group.Rows.RemoveAt(j);

                                group.PurgeDeletedRows();

                                if (group.Rows.Count == 0)
                                {
                                    group.Visible = false;
                                    RefreshConversationView();
                                }
                                RowRemoved = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "RemoveRow", ex);
            }

        }

        internal object GetCurrentSelectedItem()
        {
            // Returns the tag last stored by SaveCurrentlySelectedItem, which is null after
            // ClearData.
            return m_CurrentlySelectedItem;
        }

        private delegate void ChangeLanguageDelegate(Dictionary<string, string> ColumnNamesAndTheirDisplayNames);
        /// <summary>
        /// Sets localized header texts from a map keyed by column name. Columns missing from the
        /// map keep their current text.
        /// </summary>
        internal void ChangeLanguage(Dictionary<string, string> ColumnNamesAndTheirDisplayNames)
        {
            try
            {
                if (m_ConversationView.InvokeRequired)
                {
                    m_ConversationView.Invoke(new ChangeLanguageDelegate(ChangeLanguage), new object[] { ColumnNamesAndTheirDisplayNames });
                }
                else
                {
                    if (ColumnNamesAndTheirDisplayNames != null && ColumnNamesAndTheirDisplayNames.Count > 0 && m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count > 0)
                    {
                        for (int i = 0; i < m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns.Count; i++)
                        {
                            try
                            {
                                if (ColumnNamesAndTheirDisplayNames.ContainsKey(m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].Name))
                                {
                                    //if the column is to disply image, then do not set the text for the columns
                                    if (m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].HeaderStyles.Default.Image == null)
                                    {
                                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].HeaderText = ColumnNamesAndTheirDisplayNames[m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].Name];
                                    }
                                    else
                                    {
                                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.Columns[i].HeaderText = "";
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                // A failure on one column is logged without the exception, and the
                                // loop continues with the next column.
                                m_objLogFile.LogError(CLASS_NAME, "ChangeLanguage", "while setting column text - for loop");
                            }
                        }
                        // One refresh after all headers are updated.
                        m_ConversationView.superGrid_ConversationView.Refresh();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ChangeLanguage", ex);
            }
        }

        /// <summary>
        /// Turns the grid's row checkboxes on or off together according to AddHeaderCheckBox.
        /// </summary>
        internal void ShowOrHideCheckBox()
        {
            try
            {
                if (m_ConversationView.superGrid_ConversationView.InvokeRequired)
                {
                    m_ConversationView.superGrid_ConversationView.Invoke(new NoParamDelegate(ShowOrHideCheckBox));
                }
                else
                {
                    if (m_HeaderCheckBoxDetails.AddHeaderCheckBox)
                    {
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.CheckBoxes = true;
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.ShowCheckBox = true;
                    }
                    else
                    {
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.CheckBoxes = false;
                        m_ConversationView.superGrid_ConversationView.PrimaryGrid.ShowCheckBox = false;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowOrHideCheckBox", ex);
            }
        }
        private delegate void EnableOrDisableHeaderCheckBoxDelegate(bool Enable);
        /// <summary>
        /// Only stores the flag; the grid itself is not changed here.
        /// </summary>
        internal void EnableOrDisableHeaderCheckBox(bool Enable)
        {
            try
            {
                m_HeaderCheckBoxEnabled = Enable;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableHeaderCheckBox", ex);
            }
        }

        #endregion

        /// <summary>
        /// Creates a custom edit control image becaues default image control doesnt support
        /// changing the backcolor of row.
        /// </summary>
        private class MyGridImageEditControl : GridImageEditControl
        {
            /// <summary>
            /// The grid builds this editor with the EditorParams set in addColToTreeListView, so
            /// the image list and the zoom mode are applied to every image cell of that column.
            /// </summary>
            public MyGridImageEditControl(ImageList imageList, ImageSizeMode sizeMode)
            {
                ImageList = imageList;
                ImageSizeMode = sizeMode;
            }
        }

        private delegate void ChangeColor(Color c);
        /// <summary>
        /// Delegate types for Invoke. Each must match the signature of the method it wraps, or
        /// Invoke fails when it runs.
        /// </summary>
        private delegate void ChangeFont(Font font);
        private delegate void ClearDataDelegate();
        private delegate void DataSourceDelegate(DataTable dt);
        private delegate object GetCellValueDelegate(int ColumnIndex, int RowIndex);
        private delegate void LoadData(DataTable mailsDT);
        private delegate void PreviousMouseEventArgsDelegate(MouseEventArgs e, out object tag, out MouseEventArgs args);

        internal enum SortType
        {
            DESC = 0,
            ASC = 1
        }

    }
}

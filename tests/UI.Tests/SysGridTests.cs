/*
 * Checks the paging and header sorting of the virtual-mode property grid against a plain DataTable
 * of generated subject rows. Each test gives the grid one "Subject" column, hands the table over
 * through SetVirtualDataSource and then reads RowCount or the table itself. Sorting is triggered
 * by invoking the grid's private header click handler through reflection, and its effect is read
 * from the DataTable's row order.
 */
using System.Data;
using System.Windows.Forms;
using SysFramework.Tools.SysDataGridView;
using Xunit;

namespace UI.Tests
{
    public class SysGridTests
    {
        /// <summary>
        /// The subclass only exists to reach the protected OnMouseWheel; a delta of -120 is one
        /// wheel notch turned towards the user, which scrolls down.
        /// </summary>
        private class Grid : SysPropertyGridView
        {
            public void WheelDown() { OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120)); }
        }

        /// <summary>
        /// Builds a one-column table whose rows read "mail 0", "mail 1" and so on up to p_intRows -
        /// 1; zero rows gives an empty table.
        /// </summary>
        private static DataTable Table(int p_intRows)
        {
            DataTable objTable = new DataTable();
            objTable.Columns.Add("Subject");
            for (int i = 0; i < p_intRows; i++) objTable.Rows.Add("mail " + i);
            return objTable;
        }

        [Fact]
        public void PagesThroughATableLargerThanItsPageSize()
        {
            using (Grid objGrid = new Grid())
            {
                objGrid.VirtualMode = true;
                objGrid.Columns.Add("Subject", "Subject");
                // PagingSize is set before the data source, so the first load is already paged: 25
                // rows with a page of 10 give 10 rows, one wheel step gives 20, and further steps
                // stop at the table's 25.
                objGrid.PagingSize = 10;
                objGrid.SetVirtualDataSource(Table(25));
                Assert.Equal(10, objGrid.RowCount);

                objGrid.WheelDown();
                Assert.Equal(20, objGrid.RowCount);
                objGrid.WheelDown();
                objGrid.WheelDown();
                Assert.Equal(25, objGrid.RowCount);
            }
        }

        [Fact]
        public void WithoutAPageSizeShowsEveryRow()
        {
            using (Grid objGrid = new Grid())
            {
                objGrid.VirtualMode = true;
                objGrid.Columns.Add("Subject", "Subject");
                objGrid.SetVirtualDataSource(Table(25));
                Assert.Equal(25, objGrid.RowCount);
            }
        }

        [Fact]
        public void HeaderClickSortsWhenTheHeaderTextDiffersFromTheColumnName()
        {
            using (Grid objGrid = new Grid())
            {
                objGrid.VirtualMode = true;
                objGrid.Columns.Add("Subject", "Mail subject");
                DataTable objTable = Table(3);
                // Putting "zz" first makes an ascending sort visible: the rows "zz", "mail 1",
                // "mail 2" become "mail 1", "mail 2", "zz", so row 0 is read straight from the
                // table.
                objTable.Rows[0][0] = "zz";
                objGrid.SetVirtualDataSource(objTable);
                // Row index -1 marks a header cell in DataGridViewCellMouseEventArgs; column 0 is
                // the column whose header text differs from its name.
                typeof(SysDataGridView).GetMethod("SysDataGridView_ColumnHeaderMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(objGrid, new object[] { objGrid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                Assert.Equal("mail 1", objTable.Rows[0][0]);
            }
        }

        [Fact]
        public void HeaderSortIsOffWhenAllowSortIsFalse()
        {
            using (Grid objGrid = new Grid())
            {
                objGrid.VirtualMode = true;
                objGrid.Columns.Add("Subject", "Subject");
                DataTable objTable = Table(3);
                objTable.Rows[0][0] = "zz";
                objGrid.SetVirtualDataSource(objTable);
                objGrid.AllowSort = false;
                typeof(SysDataGridView).GetMethod("SysDataGridView_ColumnHeaderMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(objGrid, new object[] { objGrid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                Assert.Equal("zz", objTable.Rows[0][0]);

                objGrid.AllowSort = true;
                typeof(SysDataGridView).GetMethod("SysDataGridView_ColumnHeaderMouseClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(objGrid, new object[] { objGrid, new DataGridViewCellMouseEventArgs(0, -1, 0, 0, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)) });
                Assert.Equal("mail 1", objTable.Rows[0][0]);
            }
        }
    }
}

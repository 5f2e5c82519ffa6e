/*
 * Shows a DataTable in a read-only grid that reads each cell value straight from a cached table by
 * row and column index instead of binding to it. When a page size is set, RowCount starts at one
 * page and grows by one page each time the user scrolls down with the wheel or with the
 * scrollbar's small increment, capped at the table's row count. Header clicks sort the cached
 * table itself, alternating ascending and descending, and clicks on checkbox cells flip the stored
 * value; both then repaint. SetVirtualDataSource or SetPageControlData supplies the table, and
 * most methods swallow exceptions, so failures are silent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace SysFramework.Tools.SysDataGridView
{
    /// <summary>
    /// Description of SysDataGridView.
    /// </summary>
    public class SysDataGridView : DataGridView
    {
        /// <summary>
        /// Page count, recomputed only in the scroll and wheel handlers from the row count and page
        /// size.
        /// </summary>
        private int m_TotalPage;
        /// <summary>
        /// Zero-based index of the last page whose rows are shown; page 0 shows the first
        /// PagingSize rows.
        /// </summary>
        private int m_CurrentPage;
        private int m_RecordCount;
        private string m_prevColName;				//Variable holding previous sorting column name	
        private string m_prevDirection;			//Variable holding previous sorting direction
        private DataTable m_PageTable;			//Holding a page displayed
        /// <summary>
        /// The table cells are read from; it is the caller's own table, so sorting, clearing and
        /// checkbox toggles change the caller's data.
        /// </summary>
        public DataTable m_dtCacheSource;
        /// <summary>
        /// Zero or less turns paging off, and UpdateSysGridView then shows every row at once.
        /// </summary>
        private int m_PagingSize;
        
        private bool m_AllowSort = true;

        /// <summary>
        /// Whether a click on a column header sorts the rows by that column.
        /// </summary>
        public bool AllowSort
        {
            get { return m_AllowSort; }
            set { m_AllowSort = value; }
        }

        /// <summary>
        /// Setting this alone does not change the shown rows; they follow on the next
        /// UpdateSysGridView or scroll.
        /// </summary>
        public int PagingSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_PagingSize; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { m_PagingSize = value; }
        }                
        
        ///<summary>
        /// Constructor override the default DataGridView
        /// Set some properties of Grid, such as Header style, SelectionMode, etc
        ///</summary>
        ///
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SysDataGridView() : base()
        {
            // Starting from empty strings rather than null lets sortGridViewTable call Equals on
            // them before any sort has happened.
            m_prevColName = "";
            m_prevDirection = "";
            SetGridProperties();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearSysGridView()
        {
        	try
        	{
        		// This clears the rows of the table the caller passed in, not a copy; with no
        		// table set, the exception is swallowed and nothing happens.
        		m_dtCacheSource.Rows.Clear();
        		UpdateSysGridView();
        	}
        	catch(Exception f)
        	{}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetVirtualDataSource(DataTable p_objDataTable)
        {
        	try
        	{
        		m_dtCacheSource = p_objDataTable;
        		// A new table always starts at the first page again.
        		m_CurrentPage = 0;
        		UpdateSysGridView();
        	}
        	catch
        	{}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSysGridView()
        {
        	try
        	{
        		if (m_dtCacheSource != null && m_dtCacheSource.Rows != null && m_PagingSize > 0)
        		{
        			// With a page size, only the pages scrolled to so far are shown.
        			initGrid();
        		}
        		else if (m_dtCacheSource != null && m_dtCacheSource.Rows != null)
        		{
        			// Without paging every row is shown; the values still come from the handler
        			// reading the cached table.
        			RowCount = m_dtCacheSource.Rows.Count;
        		}else
        		{
        			RowCount = 0;
        		}
        	}catch(Exception f)
        	{
        		// Any failure, such as RowCount being refused, leaves an empty grid rather than a
        		// partial one.
        		RowCount = 0;
        	}
        }
        ///<summary>
        /// Set Table source grid from DataRowTable input, in both Display record
        /// and Paging record styles
        ///</summary>
        ///<param name="p_objRecordTable">Real DataRowTable source</param>
        ///<param name="p_intPagingSize">Paging Size to set into Paging control</param>
        ///<param name="p_strFolderName">Current Checking folder name</param>
        ///
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetPageControlData(ref DataTable p_objRecordTable, int p_intPagingSize, string p_strFolderName)
        {
            try
            {
                // The table is stored by reference, so the ref parameter is only read here.
                m_dtCacheSource = p_objRecordTable;
                m_PagingSize = p_intPagingSize;
                m_CurrentPage = 0;
                initGrid();
                if (m_TotalPage > 1)
                {
                    m_CurrentPage = 0;
                }
            }
            catch(Exception)
            {

            }
        }
        ///<summary>
        /// Common set properties init of the DataGrid before showing data in client screen
        ///</summary>
        ///
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetGridProperties()
        {
            try
            {
                // The same light blue is the lower end of the header gradient painted in
                // SysDataGridView_CellPainting.
                this.GridColor = Color.FromArgb(190, 218, 255);
                this.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
                this.ReadOnly = true;
                this.RowHeadersVisible = false;
                this.Dock = DockStyle.Fill;
                this.BackgroundColor = Color.White;
                this.EnableHeadersVisualStyles = false;
                this.AllowUserToResizeRows = false;
                this.AllowUserToAddRows = false;
                this.AllowUserToDeleteRows = false;
                this.RowHeadersVisible = false;
                this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                this.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
                this.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                this.ColumnHeadersDefaultCellStyle.BackColor = Color.AliceBlue;
                this.CellPainting += new DataGridViewCellPaintingEventHandler(this.SysDataGridView_CellPainting);
                this.CellClick += new DataGridViewCellEventHandler(this.SysDataGridView_CellClick);
                this.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.SysDataGridView_ColumnHeaderMouseClick);
                // Cell values come from this handler reading m_dtCacheSource, so the grid and the
                // table must keep the same column order.
                this.CellValueNeeded += new DataGridViewCellValueEventHandler(this.SysDataGridView_CellValueNeeded);
                this.MouseWheel += new MouseEventHandler(this.SysDataGridView_MouseWheel);
                this.Scroll += new ScrollEventHandler(this.SysDataGridView_Scroll);
            }catch(Exception f)
            {}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysDataGridView_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
        	try
        	{
        		if (!m_AllowSort) return;
	        		// Takes the name from the cached table at the grid's column index, which
	        		// assumes both have their columns in the same order; the grid column's name is
	        		// only a fallback when the table name is empty.
	        		string colname = m_dtCacheSource.Columns[e.ColumnIndex].ColumnName;
	                if (string.IsNullOrEmpty(colname))
	                {
	                	colname = Columns[e.ColumnIndex].Name;
	                }
	                sortGridViewTable(colname);
        	}catch
        	{}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
        	try
        	{
        		
        		// Only exact DataGridViewCheckBoxColumn instances toggle; a header click (row
        		// index -1) throws on the row lookup and is swallowed.
        		if (Columns[e.ColumnIndex].GetType() == typeof(DataGridViewCheckBoxColumn))
        		{
        			bool flag = Convert.ToBoolean(m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex]);
        			m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex] = !flag;
        			// The new value lives only in the table, so the repaint is what makes the grid
        			// ask for it again and show it.
        			Refresh();
        		}
        	}catch
        	{}
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SysDataGridView_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                // The grid's row and column indexes are used directly as table indexes, so after a
                // sort the grid shows whatever order the table rows now have.
                var objTemp = m_dtCacheSource.Rows[e.RowIndex][e.ColumnIndex];
                if (objTemp.GetType() == typeof(System.Drawing.Image) ||
                    objTemp.GetType() == typeof(System.Drawing.Bitmap))
                {
                        e.Value = (System.Drawing.Bitmap)objTemp;
                }
                else
                {
                    e.Value = objTemp;
                }
            }catch(Exception f)
            {}
        }  
        

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysDataGridView_MouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                // A negative Delta means the wheel turned down, towards later rows; turning up
                // never removes pages.
                int whellscroll = e.Delta;
                if (m_dtCacheSource == null) return;
                DataTable dt = m_dtCacheSource;
                if (whellscroll < 0)
                {
                    m_RecordCount = dt.Rows.Count;
                    // Example: 250 rows with a page size of 100 leave a remainder of 50, so there
                    // are 250 / 100 + 1 = 3 pages. A page size of zero makes the modulo throw
                    // before the page is advanced, and the catch swallows it.
                    if (m_RecordCount % m_PagingSize == 0)
                    {
                        m_TotalPage = dt.Rows.Count / m_PagingSize;
                    }
                    else
                    {
                        m_TotalPage = dt.Rows.Count / m_PagingSize + 1;
                    }
                    m_CurrentPage++;
                    // The page counter keeps rising on each scroll, but initGrid's cap on the row
                    // count keeps RowCount within the table.
                    if (m_CurrentPage <= m_TotalPage)
                    {
                        initGrid();
                    }
                }
            }
            catch
            { }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                // Only the scrollbar's small step (an arrow click or arrow key) loads more rows;
                // dragging the thumb or a large step does not.
                if ((e.Type == ScrollEventType.SmallIncrement) && m_dtCacheSource != null)
                {
                    DataTable dt = m_dtCacheSource;
                    m_CurrentPage++;
                    m_RecordCount = dt.Rows.Count;
                    if (m_RecordCount % m_PagingSize == 0)
                    {
                        m_TotalPage = dt.Rows.Count / m_PagingSize;
                    }
                    else
                    {
                        m_TotalPage = dt.Rows.Count / m_PagingSize + 1;
                    }
                    if (m_CurrentPage <= m_TotalPage)
                    {
                        initGrid();
                    }
                }
            }
            catch
            { }
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void initGrid()
        {
            // Shows the rows of the pages up to the current one; the next page comes with the
            // next scroll down.
            if (m_dtCacheSource == null || m_PagingSize <= 0) return;
            // Example: 250 rows, page size 100; page 0 gives 100 rows, page 1 gives 200, page 2
            // gives min(250, 300) = 250.
            RowCount = Math.Min(m_dtCacheSource.Rows.Count, (m_CurrentPage + 1) * m_PagingSize);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SysDataGridView_CellPainting(Object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // A negative row index is the column header row, which alone gets the custom look;
                // data cells are painted the default way.
                if (e.RowIndex < 0)
                {
                    Brush gb = new System.Drawing.Drawing2D.LinearGradientBrush(e.CellBounds, System.Drawing.Color.White, Color.FromArgb(190, 218, 255), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                    e.Graphics.FillRectangle(gb, e.CellBounds);
                    gb.Dispose();
                    // Only border and text are painted over the gradient, and Handled stops the
                    // grid from drawing its own background on top.
                    e.Paint(e.CellBounds, DataGridViewPaintParts.Border | DataGridViewPaintParts.ContentForeground);
                    e.Handled = true;
                }
            }
            catch (Exception)
            {

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void sortGridViewTable(string p_strColName)
        {
			string strSortingDirection = null;
            string strSortingColNameAndDir = null;
            try
            {
	            // Example: clicking the same column three times sorts it ASC, then DESC, then ASC;
	            // clicking another column always starts at ASC.
	            if (m_prevColName.Equals(p_strColName))
	            {
	                if (m_prevDirection.Equals("ASC"))
	                {
	                    strSortingDirection = "DESC";
	                    m_prevDirection = strSortingDirection;
	                }
	                else if (m_prevDirection.Equals("DESC"))
	                {
	                    strSortingDirection = "ASC";
	                    m_prevDirection = strSortingDirection;
	                }
	
	            }
	            else
	            {	                
	                m_prevColName = p_strColName;
	
	                strSortingDirection = "ASC";
	                m_prevDirection = strSortingDirection;
	            }
	            // The given name is used as the sort column name, so a name that differs from
	            // the table's column name makes the sort throw, and the exception is swallowed by
	            // the caller.
	            strSortingColNameAndDir = p_strColName + " " + strSortingDirection;	            
	            ResortTable(strSortingColNameAndDir);
            }catch
            {}
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResortTable(string sortColNameAndDir)
        {
            // Sorting the view alone would not change Rows order, which is what the cell handler
            // reads, so the sorted copy replaces the table's rows: ToTable copies them in view
            // order, Clear empties the table, and Merge adds them back.
            m_dtCacheSource.DefaultView.Sort = sortColNameAndDir;
        	DataTable objTable = m_dtCacheSource.DefaultView.ToTable();
        	m_dtCacheSource.Clear();
        	m_dtCacheSource.Merge(objTable);
        	// The grid holds no values itself, so repainting is what shows the new order.
        	Refresh();
        }
    }
}

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysDataGridView
{
    /// <summary>
    /// The virtual grid of the item lists: a SysDataGridView that also shows each row's read
    /// and deleted state, kept in two columns of the cached table (unread rows in bold,
    /// deleted rows struck out).
    /// </summary>
    public class SysPropertyGridView : SysDataGridView
    {
        private bool m_blnMaintainUnRead;
        private bool m_blnMaintainDeleted;
        private string m_strReadDTColumnName = "";
        private string m_strDeletedDTColumnName = "";
        private static readonly Image s_objNoImage = new Bitmap(1, 1);
        private readonly System.Collections.Generic.Dictionary<byte[], Image> m_dicIcons = new System.Collections.Generic.Dictionary<byte[], Image>();

        public bool IsMainTainUnReadProperty
        {
            get { return m_blnMaintainUnRead; }
            set { m_blnMaintainUnRead = value; }
        }

        public bool IsMainTainDeletedProperty
        {
            get { return m_blnMaintainDeleted; }
            set { m_blnMaintainDeleted = value; }
        }

        /// <summary>
        /// Column of the cached table that is true for an unread item.
        /// </summary>
        public string ReadDTColumnName
        {
            get { return m_strReadDTColumnName; }
            set { m_strReadDTColumnName = value; }
        }

        /// <summary>
        /// Column of the cached table that is true for a deleted item.
        /// </summary>
        public string DeletedDTColumnName
        {
            get { return m_strDeletedDTColumnName; }
            set { m_strDeletedDTColumnName = value; }
        }

        public SysPropertyGridView() : base()
        {
            this.CellFormatting += new DataGridViewCellFormattingEventHandler(this.SysPropertyGridView_CellFormatting);
        }

        private void SysPropertyGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {
                // An icon cell of a row without that icon holds DBNull, which Mono's image cell cannot
                // format (it throws while painting), and for no image it draws a broken one: it shows an empty image.
                if (e.Value == DBNull.Value && e.DesiredType == typeof(Image))
                {
                    e.Value = s_objNoImage;
                    e.FormattingApplied = true;
                }
                // A row's icon is kept as its image bytes, which Mono's image cell cannot format either.
                else if (e.Value is byte[] && e.DesiredType == typeof(Image))
                {
                    if (!m_dicIcons.ContainsKey((byte[])e.Value))
                        m_dicIcons[(byte[])e.Value] = Image.FromStream(new System.IO.MemoryStream((byte[])e.Value));
                    e.Value = m_dicIcons[(byte[])e.Value];
                    e.FormattingApplied = true;
                }
                if (m_dtCacheSource == null || e.RowIndex < 0 || e.RowIndex >= m_dtCacheSource.Rows.Count)
                    return;
                DataRow objRow = m_dtCacheSource.Rows[e.RowIndex];
                FontStyle objStyle = FontStyle.Regular;
                if (m_blnMaintainUnRead && IsTrue(objRow, m_strReadDTColumnName))
                    objStyle |= FontStyle.Bold;
                if (m_blnMaintainDeleted && IsTrue(objRow, m_strDeletedDTColumnName))
                    objStyle |= FontStyle.Strikeout;
                if (objStyle != FontStyle.Regular)
                {
                    e.CellStyle.Font = new Font(e.CellStyle.Font ?? Font, objStyle);
                }
            }
            catch (Exception)
            {
            }
        }

        private static bool IsTrue(DataRow p_objRow, string p_strColumn)
        {
            if (string.IsNullOrEmpty(p_strColumn) || !p_objRow.Table.Columns.Contains(p_strColumn))
                return false;
            object objValue = p_objRow[p_strColumn];
            return objValue != DBNull.Value && Convert.ToBoolean(objValue);
        }
    }
}

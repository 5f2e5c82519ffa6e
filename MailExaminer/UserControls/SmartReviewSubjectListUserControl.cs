/*
 * Shows review subjects in a read-only grid and reports which subject the user clicks. The
 * constructor builds a six-column DataTable, mirrors each of its columns into a hidden grid column
 * of the same name, then shows four of them and hands the table to the grid as its virtual data
 * source. AddSubject appends one row per SubjectVO, switching to the UI thread when needed, and
 * then asks the grid to refresh. A click on a data row reads the SubjectVO stored in that table
 * row and raises eGetAllMails with it.
 */
using Logger;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools.SysDataGridView;
using MailExaminer.Classes;
using PrinoVexReviewUtil;

namespace MailExaminer.UserControls
{
    public class SmartReviewSubjectListUserControl : UserControl
    {
        /// <summary>
        /// Used both to name the logger and as the class label in each LogError call.
        /// </summary>
        private const string CLASS_NAME = nameof(SmartReviewSubjectListUserControl);
        internal delegate void GetAllMailsHandler(SubjectVO subject);
        /// <summary>
        /// Raised by the cell click handler with the SubjectVO of the clicked row; nothing is
        /// raised when no handler is attached.
        /// </summary>
        internal event GetAllMailsHandler eGetAllMails;
        /// <summary>
        /// Backing rows for the grid. The object column keeps the SubjectVO itself so that a click
        /// can recover it, while the other columns hold display values. AddSubject, the click
        /// handler and the grid's virtual data source all share this table.
        /// </summary>
        internal DataTable tabSubjects = null;
        /// <summary>
        /// Exception logger object
        /// </summary>
        private Logger.ExceptionLogger m_objLogFile = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitializeComponent, so every constructor step after that call depends on it.
        /// </summary>
        private SysDataGridView sysDataGridViewSubjectList;

        #region Constructor
        /// <summary>
        /// Constructor. Initializes an instance of <see cref="SmartReviewSubjectListUserControl"/>.
        /// </summary>
        public SmartReviewSubjectListUserControl() : base()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);

            InitializeComponent();
            //Initialize the DataTable.
            InitializeDataTable();
            //Attach a datasource to the GRID.
            AddDataGridColumns(tabSubjects, ref sysDataGridViewSubjectList);
            // Must follow AddDataGridColumns, because it looks up grid columns by the names that
            // method gave them.
            SetGridColumnVisibiltiy();
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base call also disposes child controls, the grid among them.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.sysDataGridViewSubjectList = new SysFramework.Tools.SysDataGridView.SysDataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewSubjectList)).BeginInit();
            this.SuspendLayout();
            // 
            // sysDataGridViewSubjectList
            // 
            this.sysDataGridViewSubjectList.AllowSort = true;
            this.sysDataGridViewSubjectList.AllowUserToAddRows = false;
            this.sysDataGridViewSubjectList.AllowUserToDeleteRows = false;
            this.sysDataGridViewSubjectList.AllowUserToResizeRows = false;
            this.sysDataGridViewSubjectList.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewSubjectList.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewSubjectList.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewSubjectList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewSubjectList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewSubjectList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewSubjectList.EnableHeadersVisualStyles = false;
            this.sysDataGridViewSubjectList.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewSubjectList.Location = new System.Drawing.Point(0, 0);
            this.sysDataGridViewSubjectList.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewSubjectList.Name = "sysDataGridViewSubjectList";
            this.sysDataGridViewSubjectList.PagingSize = 0;
            this.sysDataGridViewSubjectList.ReadOnly = true;
            this.sysDataGridViewSubjectList.RowHeadersVisible = false;
            this.sysDataGridViewSubjectList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewSubjectList.Size = new System.Drawing.Size(513, 369);
            this.sysDataGridViewSubjectList.TabIndex = 0;
            this.sysDataGridViewSubjectList.VirtualMode = true;
            this.sysDataGridViewSubjectList.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.sysDataGridViewSubjectList_CellClick);
            // 
            // SmartReviewSubjectListUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sysDataGridViewSubjectList);
            this.Name = "SmartReviewSubjectListUserControl";
            this.Size = new System.Drawing.Size(513, 369);
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewSubjectList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds a new empty table with six columns. The MessageClass names become the grid column
        /// names, and the column types decide which grid column kind AddDataGridColumns picks.
        /// </summary>
        internal void InitializeDataTable()
        {
            tabSubjects = new DataTable();
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_OBJECT, typeof(Object));
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_TITLE, typeof(string));
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_STARTDATE, typeof(DateTime));
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_ENDDATE, typeof(DateTime));
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_UPDATEDATE, typeof(DateTime));
            tabSubjects.Columns.Add(MailExaminer.Classes.MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_STATUS, typeof(string));

        }
        /// <summary>
        /// Method to add the static column to the MAIL datatable. This method will add the columns in the datatable 
        /// bacased on the object type.
        /// </summary>
        /// <param name="dtMails">Datatable for MAIL data to be displayed.</param>
        private void AddDataGridColumns(DataTable dtMails, ref SysDataGridView grid)
        {
            // A null table adds no columns, so the name lookups in SetGridColumnVisibiltiy later
            // find no match.
            if (dtMails != null)
            {
                DataGridViewColumn col;
                foreach (DataColumn column in dtMails.Columns)
                {
                    col = null;
                    // Picks the column kind from the data type. Example: the title column is
                    // typeof(string), so GetTypeCode gives TypeCode.String and the default branch
                    // runs; the name matches the title constant, so a link column is made. The
                    // status column is also a string, but it falls through to a text box.
                    switch (Type.GetTypeCode(column.DataType))
                    {
                        case TypeCode.Boolean:
                            col = new DataGridViewCheckBoxColumn();
                            break;
                        case TypeCode.Object:
                            col = new DataGridViewTextBoxColumn();
                            col.ValueType = typeof(Object);
                            break;
                        case TypeCode.DateTime:
                            col = new DataGridViewTextBoxColumn();
                            col.ValueType = typeof(System.DateTime);
                            break;
                        default:
                            if (column.DataType == typeof(byte[]))
                            {
                                col = new DataGridViewImageColumn();
                            }
                            else if (column.ColumnName == MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_TITLE)
                            {
                                col = new DataGridViewLinkColumn();
                            }
                            else
                            {
                                col = new DataGridViewTextBoxColumn();
                            }
                            break;
                    }
                    col.Name = column.ColumnName;
                    // Every column starts hidden. Only the columns that SetGridColumnVisibiltiy
                    // names are shown, so the object and update date columns stay hidden.
                    col.Visible = false;
                    col.HeaderText = column.ColumnName;
                    grid.Columns.Add(col);
                }
            }
        }
        /// <summary>
        /// Method to show the subject columns and bind the data source to the grid
        /// </summary>
        private void SetGridColumnVisibiltiy()
        {
            try
            {
                // If any step here throws, the empty catch skips the rest, including the binding
                // of the data source.
                sysDataGridViewSubjectList.Columns[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_TITLE].Visible = true;
                sysDataGridViewSubjectList.Columns[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_STARTDATE].Visible = true;
                sysDataGridViewSubjectList.Columns[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_ENDDATE].Visible = true;
                sysDataGridViewSubjectList.Columns[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_STATUS].Visible = true;

                // Binding this same table object means rows added to tabSubjects later are the
                // rows the grid reads.
                sysDataGridViewSubjectList.SetVirtualDataSource(tabSubjects);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// function to update the grid with the subject information.
        /// </summary>
        /// <param name="subject"></param>
        internal void AddSubject(SubjectVO subject)
        {
            // Rows are added on the UI thread so that the grid never reads the table while it changes.
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<SubjectVO>(AddSubject), subject);
                return;
            }
            // A null table is recreated before the new row is built.
            if (tabSubjects == null)
            {
                this.InitializeDataTable();
            }
            DataRow row = tabSubjects.NewRow();
            row[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_OBJECT] = subject;
            // Only the object, title and start date are filled; the end date, update date and
            // status stay DBNull.
            row[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_TITLE] = subject.Subject;
            row[MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_STARTDATE] = subject.CreationTime;
            tabSubjects.Rows.Add(row);
            // AddSubject may be called from a worker thread. The row and the grid refresh are then
            // marshalled to the UI thread.
            UpdateSysGridView();
        }
        /// <summary>
        /// Asks the grid to redraw from its virtual source. When called off the UI thread, it
        /// reruns itself there through Invoke, which blocks the caller until it is done. Errors are
        /// logged, not rethrown.
        /// </summary>
        internal void UpdateSysGridView()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new NoParamDelegate(UpdateSysGridView));
                }
                else
                {
                    sysDataGridViewSubjectList.UpdateSysGridView();
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "UpdateSysGridView", exp);
            }
        }
        /// <summary>
        /// Invoke takes a Delegate, and a method group has no type of its own, so this
        /// parameterless delegate type wraps UpdateSysGridView.
        /// </summary>
        private delegate void NoParamDelegate();
        #endregion Methods
        #region event Handlers
        private void sysDataGridViewSubjectList_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // e.RowIndex is -1 for a header click, so header clicks raise nothing. The grid
                // row index is used directly as an index into tabSubjects.Rows.
                if (tabSubjects != null && e.RowIndex >= 0)
                {
                    // A click on any cell of the row reaches this line, not only a click on the
                    // title link. A failed cast or an out-of-range row is caught below and logged.
                    SubjectVO VO = (SubjectVO)tabSubjects.Rows[e.RowIndex][MessageClass.SUBJECT_DATATABLE.OPEN_REVIEW_SUBJECT_DATATABLE_OBJECT];
                    if (eGetAllMails != null)
                        eGetAllMails(VO);
                }
            }
            catch (Exception exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "sysDataGridViewSubjectList_CellClick", exp);
            }

        }
        #endregion event Handlers
    }
}

/*
 * Shows reviewers in a read-only, virtual-mode grid with a check box on each row, and closes with
 * OK only when at least one row is checked. The caller calls InitializeReviewerList. On the first
 * call it builds the reviewer DataTable and grid columns, raises eGetReviewers so handlers can
 * fill rows through AddReviewer, and then binds the table to the grid on the UI thread. When OK is
 * pressed, ValidateData reads the checked rows back from the grid's cached source table.
 * tabReviewers is the state shared by these steps and stays null until the first initialization.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MailExaminer.Classes;
using SysFramework.Tools;
using SysFramework.Tools.SysForm;
using SysFramework.Tools.SysDataGridView;
using SysFramework.Tools.SysPanel;
using SysFramework.Tools.SysLabel;
using Logger;
using static MailExaminer.Classes.MessageClass;

namespace MailExaminer.Forms
{
    public class SmartReviewReviewerListFrm : SysForm
    {
        /// <summary>
        /// Class name written into each log entry from this form.
        /// </summary>
        private const String CLASS_NAME = "SmartReviewReviewerListFrm";

        #region Designer Members

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private SysPanel sysPanelHeader;
        private SysPanel sysPanelBottom;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSend;
        private SysDataGridView sysDataGridViewReviewer;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button buttonOk;

        #endregion

        #region Private Members

        /// <summary>
        /// Signature of eGetReviewers. It takes and returns nothing, so handlers reach the form's
        /// table through AddReviewer or tabReviewers.
        /// </summary>
        internal delegate void GetReviewersHandler();
        /// <summary>
        /// Matches SetVirtualDataSource so that the call can be marshalled to the UI thread through
        /// Invoke.
        /// </summary>
        private delegate void SetVirtualDataSourceDelegate(SysDataGridView p_SysDataGridView, DataTable p_dataTable);
        /// <summary>
        /// Null until InitializeDataTable runs. InitializeReviewerList uses the null check to build
        /// and fill the table only once, and AddReviewer drops rows while it is null.
        /// </summary>
        internal DataTable tabReviewers = null;

        private ExceptionLogger m_objLogFile = null;

        /// <summary>
        /// Raised once by InitializeReviewerList right after the table is created, so handlers find
        /// an empty table ready for AddReviewer calls.
        /// </summary>
        internal event GetReviewersHandler eGetReviewers;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SmartReviewReviewerListFrm()
        {
            m_objLogFile = new ExceptionLogger(CLASS_NAME);
            InitializeComponent();
        }

        #endregion

        #region Windows Form Designer generated code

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
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a borderless 449 by 387 dialog as a three-row table: a header with the title,
        /// the read-only full-row-select grid in the middle, and a 33-pixel bottom strip. Of the
        /// four buttons, only btnCancel and buttonOk are wired to click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            SysLabel sysLabelTitle;
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.sysPanelBottom = new SysPanel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSend = new System.Windows.Forms.Button();
            this.sysPanelHeader = new SysPanel();
            this.sysDataGridViewReviewer = new SysDataGridView();
            sysLabelTitle = new SysLabel();
            this.tableLayoutPanelMain.SuspendLayout();
            this.sysPanelBottom.SuspendLayout();
            this.sysPanelHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewer)).BeginInit();
            this.SuspendLayout();
            // 
            // sysLabelTitle
            // 
            sysLabelTitle.AutoSize = true;
            sysLabelTitle.BackColor = System.Drawing.Color.Transparent;
            sysLabelTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            sysLabelTitle.ForeColor = System.Drawing.Color.White;
            sysLabelTitle.Location = new System.Drawing.Point(12, 6);
            sysLabelTitle.Movable = true;
            sysLabelTitle.Name = "sysLabelTitle";
            sysLabelTitle.Size = new System.Drawing.Size(103, 16);
            sysLabelTitle.TabIndex = 0;
            sysLabelTitle.Text = "Reviewers List";
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.sysPanelBottom, 0, 2);
            this.tableLayoutPanelMain.Controls.Add(this.sysPanelHeader, 0, 0);
            this.tableLayoutPanelMain.Controls.Add(this.sysDataGridViewReviewer, 0, 1);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelMain.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 3;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.923497F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 92.0765F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(449, 387);
            this.tableLayoutPanelMain.TabIndex = 0;
            // 
            // sysPanelBottom
            // 
            this.sysPanelBottom.BackgroundImage = MailExaminer.Properties.Resources.back3;
            this.sysPanelBottom.Controls.Add(this.btnCancel);
            this.sysPanelBottom.Controls.Add(this.buttonOk);
            this.sysPanelBottom.Controls.Add(this.buttonCancel);
            this.sysPanelBottom.Controls.Add(this.buttonSend);
            this.sysPanelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelBottom.DoubleBuffer = false;
            this.sysPanelBottom.IsCurledEdge = false;
            this.sysPanelBottom.Location = new System.Drawing.Point(0, 353);
            this.sysPanelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelBottom.Movable = false;
            this.sysPanelBottom.Name = "sysPanelBottom";
            this.sysPanelBottom.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanelBottom.Size = new System.Drawing.Size(449, 34);
            this.sysPanelBottom.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(281, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOk.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonOk.Location = new System.Drawing.Point(362, 6);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 7;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonCancel.Location = new System.Drawing.Point(590, 3);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSend
            // 
            this.buttonSend.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonSend.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonSend.Location = new System.Drawing.Point(671, 3);
            this.buttonSend.Name = "buttonSend";
            this.buttonSend.Size = new System.Drawing.Size(75, 23);
            this.buttonSend.TabIndex = 5;
            this.buttonSend.Text = "Send";
            this.buttonSend.UseVisualStyleBackColor = true;
            // 
            // sysPanelHeader
            // 
            this.sysPanelHeader.BackgroundImage = MailExaminer.Properties.Resources.TitleBack;
            this.sysPanelHeader.Controls.Add(sysLabelTitle);
            this.sysPanelHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanelHeader.DoubleBuffer = false;
            this.sysPanelHeader.IsCurledEdge = false;
            this.sysPanelHeader.Location = new System.Drawing.Point(0, 0);
            this.sysPanelHeader.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanelHeader.Movable = true;
            this.sysPanelHeader.Name = "sysPanelHeader";
            this.sysPanelHeader.PanelBorderColor = SysPanel.MyEnum.Default;
            this.sysPanelHeader.Size = new System.Drawing.Size(449, 28);
            this.sysPanelHeader.TabIndex = 1;
            // 
            // sysDataGridViewReviewer
            // 
            this.sysDataGridViewReviewer.AllowSort = true;
            this.sysDataGridViewReviewer.AllowUserToAddRows = false;
            this.sysDataGridViewReviewer.AllowUserToDeleteRows = false;
            this.sysDataGridViewReviewer.AllowUserToResizeRows = false;
            this.sysDataGridViewReviewer.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.sysDataGridViewReviewer.BackgroundColor = System.Drawing.Color.White;
            this.sysDataGridViewReviewer.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.sysDataGridViewReviewer.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.sysDataGridViewReviewer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.sysDataGridViewReviewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysDataGridViewReviewer.EnableHeadersVisualStyles = false;
            this.sysDataGridViewReviewer.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.sysDataGridViewReviewer.Location = new System.Drawing.Point(0, 28);
            this.sysDataGridViewReviewer.Margin = new System.Windows.Forms.Padding(0);
            this.sysDataGridViewReviewer.Name = "sysDataGridViewReviewer";
            this.sysDataGridViewReviewer.PagingSize = 0;
            this.sysDataGridViewReviewer.ReadOnly = true;
            this.sysDataGridViewReviewer.RowHeadersVisible = false;
            this.sysDataGridViewReviewer.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.sysDataGridViewReviewer.Size = new System.Drawing.Size(449, 325);
            this.sysDataGridViewReviewer.TabIndex = 4;
            this.sysDataGridViewReviewer.VirtualMode = true;
            // 
            // SmartReviewReviewerListFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(449, 387);
            this.Controls.Add(this.tableLayoutPanelMain);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SmartReviewReviewerListFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Reviewer List";
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.sysPanelBottom.ResumeLayout(false);
            this.sysPanelHeader.ResumeLayout(false);
            this.sysPanelHeader.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sysDataGridViewReviewer)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Method to initialize data table object
        /// </summary>
        internal void InitializeDataTable()
        {
            // Replaces any earlier table. Column names must match those used by AddReviewer and by
            // the grid columns added below, because rows are written and shown by name.
            tabReviewers = new DataTable();
            // Holds the check state that ValidateData later filters on.
            tabReviewers.Columns.Add("Select", typeof(bool));
            // Holds the whole reviewer object, so the reviewer can be recovered from a checked
            // row.
            tabReviewers.Columns.Add(constants.ReviewerDTColNames.ReviewerListDTObj, typeof(object));
            tabReviewers.Columns.Add(constants.ReviewerDTColNames.ReviewerDispName, typeof(string));
            tabReviewers.Columns.Add(constants.ReviewerDTColNames.ReviewerEmailID, typeof(string));
            tabReviewers.Columns.Add(constants.ReviewerDTColNames.ReviewerPhone, typeof(string));
            tabReviewers.Columns.Add(constants.ReviewerDTColNames.ReviewerID, typeof(UInt64));

            //Add Columns to datagridview
            Mail_DataStore.AddColumnsToDataGridView("Select", "Select", false, Mail_DataStore.ColumnType.Checkbox, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(constants.ReviewerDTColNames.ReviewerListDTObj, REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_OBJECT, false, Mail_DataStore.ColumnType.Object, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(constants.ReviewerDTColNames.ReviewerDispName, REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_NAME, true, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(constants.ReviewerDTColNames.ReviewerEmailID, REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_EMAILID, true, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(constants.ReviewerDTColNames.ReviewerPhone, REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_PHONE, true, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewer);
            Mail_DataStore.AddColumnsToDataGridView(constants.ReviewerDTColNames.ReviewerID, REVIEWER_COL_DISP_NAMES.REVIEWER_LIST_DATATABLE_REVIEWER_ID, false, Mail_DataStore.ColumnType.TextBox, ref sysDataGridViewReviewer);
            // Runs after all columns exist because it looks them up by name, and a missing column
            // would fail.
            SetGridColumnVisibility();

        }

        /// <summary>
        /// Add columns to datagridview from datatable
        /// </summary>
        /// <param name="dtMails"></param>
        /// <param name="grid"></param>
        private void AddDataGridColumns(DataTable dtMails, ref SysDataGridView grid)
        {
            // Rebuilds grid columns from a DataTable's schema, clearing the existing ones first. A
            // null table leaves the grid with no columns.
            grid.Columns.Clear();
            if (dtMails != null)
            {
                DataGridViewColumn sysColumnRef;
                foreach (DataColumn c in dtMails.Columns)
                {
                    sysColumnRef = null;
                    // Bool gives a fixed 17-pixel check box with no header; object and DateTime
                    // give text columns typed to match; byte[] gives an image column; anything
                    // else gives a text column. For example, the UInt64 reviewer ID has
                    // TypeCode.UInt64, so it falls to the default text column.
                    switch (Type.GetTypeCode(c.DataType))
                    {
                        case TypeCode.Boolean:
                            sysColumnRef = new DataGridViewCheckBoxColumn();
                            sysColumnRef.Resizable = DataGridViewTriState.False;
                            sysColumnRef.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                            sysColumnRef.HeaderText = "";
                            sysColumnRef.Width = 17;
                            break;
                        case TypeCode.Object:
                            sysColumnRef = new DataGridViewTextBoxColumn();
                            sysColumnRef.ValueType = typeof(System.Object);
                            break;
                        case TypeCode.DateTime:
                            sysColumnRef = new DataGridViewTextBoxColumn();
                            sysColumnRef.ValueType = typeof(System.DateTime);
                            break;
                        default:
                            if (c.DataType == typeof(byte[]))
                            {
                                sysColumnRef = new DataGridViewImageColumn();
                            }
                            else
                            {
                                sysColumnRef = new DataGridViewTextBoxColumn();
                            }
                            break;
                    }
                    sysColumnRef.Name = c.ColumnName;
                    // Every column starts hidden, and showing it is left to a later step such as
                    // SetGridColumnVisibility.
                    sysColumnRef.Visible = false;
                    // Boolean columns keep the empty header set above; all other columns show the
                    // DataColumn name as their header.
                    if (c.DataType != typeof(Boolean))
                    {
                        sysColumnRef.HeaderText = c.ColumnName;
                    }
                    grid.Columns.Add(sysColumnRef);
                }
            }
        }

        /// <summary>
        /// Set grid visibilty for columns.
        /// </summary>
        private void SetGridColumnVisibility()
        {
            // May be called off the UI thread, so it re-enters itself through Invoke on the grid's
            // thread before touching columns.
            if (sysDataGridViewReviewer.InvokeRequired)
            {
                sysDataGridViewReviewer.Invoke(new System.Windows.Forms.MethodInvoker(SetGridColumnVisibility));
            }
            else
            {
                // Only these four columns are made visible here; the reviewer object and ID
                // columns are left as they are.
                sysDataGridViewReviewer.Columns["Select"].Visible = true;
                sysDataGridViewReviewer.Columns[constants.ReviewerDTColNames.ReviewerDispName].Visible = true;
                sysDataGridViewReviewer.Columns[constants.ReviewerDTColNames.ReviewerEmailID].Visible = true; ;
                sysDataGridViewReviewer.Columns[constants.ReviewerDTColNames.ReviewerPhone].Visible = true;
            }
        }

        /// <summary>
        /// Method to bind datatable to frm
        /// </summary>
        internal void InitializeReviewerList()
        {
            // Only the first call builds and fills the table. Later calls rebind the existing
            // table without raising eGetReviewers again.
            if (tabReviewers == null)
            {
                InitializeDataTable();
                // With no subscriber the raise is skipped, and an empty table is bound.
                if (this.eGetReviewers != null)
                    this.eGetReviewers();
            }

            // Binding runs on every call, after any event handlers have added their rows.
            SetVirtualDataSource(sysDataGridViewReviewer, tabReviewers);
        }

        /// <summary>
        /// Invoke "SetVirtualDataSource" method
        /// </summary>
        /// <param name="p_SysDataGridView">SysDataGridView control</param>
        /// <param name="p_dataTable">DataTable value</param>
        internal void SetVirtualDataSource(SysDataGridView p_SysDataGridView, DataTable p_dataTable)
        {
            try
            {
                // Invoke re-enters this same method on the UI thread with the same arguments, and
                // the else branch there does the binding.
                if (this.InvokeRequired)
                {
                    this.Invoke(new SetVirtualDataSourceDelegate(SetVirtualDataSource), new object[] { p_SysDataGridView, p_dataTable });
                }
                else
                {
                    p_SysDataGridView.SetVirtualDataSource(p_dataTable);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and not rethrown, so the caller carries on with the grid
                // possibly unbound.
                m_objLogFile.LogError(CLASS_NAME, "SetVirtualDataSource", ex);
            }
        }

        internal void AddReviewer(PrinoVexReviewUtil.UserVO reviewer)
        {
            // When called before InitializeDataTable, the reviewer is dropped and only a log entry
            // is written.
            if (tabReviewers != null)
            {
                DataRow dr = tabReviewers.NewRow();
                // New reviewers start unchecked, so the user must tick at least one before OK is
                // accepted.
                dr["Select"] = false;
                dr[constants.ReviewerDTColNames.ReviewerListDTObj] = reviewer;
                dr[constants.ReviewerDTColNames.ReviewerDispName] = reviewer.DisplayName;
                dr[constants.ReviewerDTColNames.ReviewerEmailID] = reviewer.EmailID;
                dr[constants.ReviewerDTColNames.ReviewerPhone] = reviewer.ContactNo;
                dr[constants.ReviewerDTColNames.ReviewerID] = reviewer.UserID;
                tabReviewers.Rows.Add(dr);
            }
            else
            {
                m_objLogFile.LogError(CLASS_NAME, "AddReviewer", "tabReviewers is null.");
            }
        }

        /// <summary>
        /// Closes with DialogResult.Cancel without any validation.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            // A failed validation keeps the dialog open; ValidateData has already shown the
            // warning.
            bool isValidData = ValidateData();
            if (!isValidData)
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private bool ValidateData()
        {
            bool retVal = false;
            try
            {
                DataRow[] result = null;
                // Reads the grid's cached source table, not tabReviewers. With no cached table the
                // result stays null and counts as no selection.
                if (sysDataGridViewReviewer.m_dtCacheSource != null)
                {
                    // The filter compares the Boolean "Select" column with the text "True", so
                    // only checked rows match.
                    result = sysDataGridViewReviewer.m_dtCacheSource.Select("Select='" + bool.TrueString + "'");
                }
                if (result == null || result.Length == 0)
                {
                    SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, constants.UTIL_MSG_SELECT_REVIEWER, Choice.OK, IconType.Warning);
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
            catch (Exception Ex)
            {
                // An exception is logged and leaves retVal false, so OK does not close the dialog
                // and no alert is shown.
                m_objLogFile.LogError(CLASS_NAME, "ValidateData", Ex);
            }
            return retVal;
        }
        #endregion
    }
}

/*
 * Shows a borderless form where the user picks a case collection file and a destination folder for
 * an import, then hands both paths and a cancel flag back to the caller. Each Browse button starts
 * an STA thread that opens a file or folder dialog, stores the trimmed choice in a field and
 * pushes it into the matching text box through SetValueToControl. Import re-reads both text boxes
 * through ValidateInputs and closes with OK only if neither is empty. Cancel asks for confirmation
 * first, then closes with Cancel and IsImportCancel set. The worker and helper methods catch
 * exceptions and log them through one ExceptionLogger instead of rethrowing.
 */
#region Namespaces

using System;
using System.Windows.Forms;
using Logger;
using MailExaminer.Classes;

#endregion

namespace MailExaminer.Forms
{
    public class ImportCase : Form
    {
        #region Constant

        /// <summary>
        /// This is passed as the source name both to the logger's constructor and to every LogError
        /// call in this form.
        /// </summary>
        private const string CLASS_NAME = "ImportCase";

        #endregion

        #region Class_Construction

        public ImportCase()
        {
            // The logger is created before InitializeComponent wires up the button handlers, so
            // m_objLogFile is already set when any handler or worker thread logs.
            m_objLogFile = new ExceptionLogger(CLASS_NAME);

            InitializeComponent();
        }

        #endregion

        #region public Properties

        /// <summary>
        /// After a successful Import this holds the trimmed case text box contents, because
        /// ValidateInputs overwrites whatever the Browse dialog stored.
        /// </summary>
        public string CaseLocation
        {
            get { return m_CaseLocation; }
        }

        /// <summary>
        /// Like CaseLocation, this ends up as the trimmed text box contents once Import succeeds.
        /// </summary>
        public string ImportToLocation
        {
            get { return m_ImportToLocation; }
        }

        /// <summary>
        /// This is true only after the user confirms Cancel. Closing through Import leaves it
        /// false.
        /// </summary>
        public bool IsImportCancel
        {
            get { return m_IsImportCancel; }
        }

        #endregion
        //End Of Public Properties
        #region Class_Members

        private ExceptionLogger m_objLogFile = null;

        /// <summary>
        /// Both paths start empty, and ValidateInputs treats empty as not chosen.
        /// </summary>
        private string m_CaseLocation = "";
        private string m_ImportToLocation = "";

        private bool m_IsImportCancel =false;

        #endregion //End Of Class_Members

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Main;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlFooter;
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Body;
        private System.Windows.Forms.Panel pnlCaseLocationLabel;
        private System.Windows.Forms.Panel pnlImportCase;
        private System.Windows.Forms.Panel pnlBrowseCase;
        private System.Windows.Forms.Panel pnlImportToLocationLabel;
        private System.Windows.Forms.Panel pnlImportToLocation;
        private System.Windows.Forms.Panel pnlImportTo;
        private System.Windows.Forms.Label lblCaseLocation;
        private System.Windows.Forms.TextBox txtCaseLocation;
        private System.Windows.Forms.Button btnBrowseCase;
        private System.Windows.Forms.Label lblImportTo;
        private System.Windows.Forms.TextBox txtImportToLocation;
        private System.Windows.Forms.Button btnImportToLocation;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Panel pnlBody;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three rows: a 22px header, a stretching body and a 34px footer. With the
        /// 128px client height, the body gets 128 - 22 - 34 = 72px. The body holds a two-row by
        /// three-column grid of label, text box and Browse button. Layout is suspended while
        /// controls are added and resumed at the end, so it is computed once.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportCase));
            this.tableLayout_Main = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.tableLayout_Body = new System.Windows.Forms.TableLayoutPanel();
            this.pnlCaseLocationLabel = new System.Windows.Forms.Panel();
            this.lblCaseLocation = new System.Windows.Forms.Label();
            this.pnlImportCase = new System.Windows.Forms.Panel();
            this.txtCaseLocation = new System.Windows.Forms.TextBox();
            this.pnlBrowseCase = new System.Windows.Forms.Panel();
            this.btnBrowseCase = new System.Windows.Forms.Button();
            this.pnlImportToLocationLabel = new System.Windows.Forms.Panel();
            this.lblImportTo = new System.Windows.Forms.Label();
            this.pnlImportToLocation = new System.Windows.Forms.Panel();
            this.txtImportToLocation = new System.Windows.Forms.TextBox();
            this.pnlImportTo = new System.Windows.Forms.Panel();
            this.btnImportToLocation = new System.Windows.Forms.Button();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.tableLayout_Main.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.tableLayout_Body.SuspendLayout();
            this.pnlCaseLocationLabel.SuspendLayout();
            this.pnlImportCase.SuspendLayout();
            this.pnlBrowseCase.SuspendLayout();
            this.pnlImportToLocationLabel.SuspendLayout();
            this.pnlImportToLocation.SuspendLayout();
            this.pnlImportTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayout_Main
            // 
            this.tableLayout_Main.ColumnCount = 1;
            this.tableLayout_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout_Main.Controls.Add(this.pnlHeader, 0, 0);
            this.tableLayout_Main.Controls.Add(this.pnlFooter, 0, 2);
            this.tableLayout_Main.Controls.Add(this.pnlBody, 0, 1);
            this.tableLayout_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_Main.Name = "tableLayout_Main";
            this.tableLayout_Main.RowCount = 3;
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.tableLayout_Main.Size = new System.Drawing.Size(506, 128);
            this.tableLayout_Main.TabIndex = 0;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(506, 22);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnImport);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(0, 94);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(506, 34);
            this.pnlFooter.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(423, 6);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(78, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            this.btnImport.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImport.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImport.Location = new System.Drawing.Point(337, 6);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(78, 23);
            this.btnImport.TabIndex = 1;
            this.btnImport.Text = "Import";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // pnlBody
            // 
            this.pnlBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBody.Controls.Add(this.tableLayout_Body);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(0, 22);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(506, 72);
            this.pnlBody.TabIndex = 2;
            // 
            // tableLayout_Body
            // 
            this.tableLayout_Body.ColumnCount = 3;
            this.tableLayout_Body.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.38889F));
            this.tableLayout_Body.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.61111F));
            this.tableLayout_Body.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 94F));
            this.tableLayout_Body.Controls.Add(this.pnlCaseLocationLabel, 0, 0);
            this.tableLayout_Body.Controls.Add(this.pnlImportCase, 1, 0);
            this.tableLayout_Body.Controls.Add(this.pnlBrowseCase, 2, 0);
            this.tableLayout_Body.Controls.Add(this.pnlImportToLocationLabel, 0, 1);
            this.tableLayout_Body.Controls.Add(this.pnlImportToLocation, 1, 1);
            this.tableLayout_Body.Controls.Add(this.pnlImportTo, 2, 1);
            this.tableLayout_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Body.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Body.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_Body.Name = "tableLayout_Body";
            this.tableLayout_Body.RowCount = 2;
            this.tableLayout_Body.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 52.30769F));
            this.tableLayout_Body.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 42F));
            this.tableLayout_Body.Size = new System.Drawing.Size(504, 70);
            this.tableLayout_Body.TabIndex = 2;
            // 
            // pnlCaseLocationLabel
            // 
            this.pnlCaseLocationLabel.Controls.Add(this.lblCaseLocation);
            this.pnlCaseLocationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCaseLocationLabel.Location = new System.Drawing.Point(0, 0);
            this.pnlCaseLocationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCaseLocationLabel.Name = "pnlCaseLocationLabel";
            this.pnlCaseLocationLabel.Size = new System.Drawing.Size(108, 28);
            this.pnlCaseLocationLabel.TabIndex = 0;
            // 
            // lblCaseLocation
            // 
            this.lblCaseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCaseLocation.AutoSize = true;
            this.lblCaseLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseLocation.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblCaseLocation.Location = new System.Drawing.Point(10, 9);
            this.lblCaseLocation.Name = "lblCaseLocation";
            this.lblCaseLocation.Size = new System.Drawing.Size(92, 13);
            this.lblCaseLocation.TabIndex = 0;
            this.lblCaseLocation.Text = "Case location :";
            // 
            // pnlImportCase
            // 
            this.pnlImportCase.Controls.Add(this.txtCaseLocation);
            this.pnlImportCase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportCase.Location = new System.Drawing.Point(108, 0);
            this.pnlImportCase.Margin = new System.Windows.Forms.Padding(0);
            this.pnlImportCase.Name = "pnlImportCase";
            this.pnlImportCase.Size = new System.Drawing.Size(301, 28);
            this.pnlImportCase.TabIndex = 1;
            // 
            // txtCaseLocation
            // 
            this.txtCaseLocation.BackColor = System.Drawing.Color.White;
            this.txtCaseLocation.Location = new System.Drawing.Point(3, 6);
            this.txtCaseLocation.Name = "txtCaseLocation";
            this.txtCaseLocation.Size = new System.Drawing.Size(302, 20);
            this.txtCaseLocation.TabIndex = 0;
            // 
            // pnlBrowseCase
            // 
            this.pnlBrowseCase.Controls.Add(this.btnBrowseCase);
            this.pnlBrowseCase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBrowseCase.Location = new System.Drawing.Point(409, 0);
            this.pnlBrowseCase.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBrowseCase.Name = "pnlBrowseCase";
            this.pnlBrowseCase.Size = new System.Drawing.Size(95, 28);
            this.pnlBrowseCase.TabIndex = 2;
            // 
            // btnBrowseCase
            // 
            this.btnBrowseCase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnBrowseCase.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnBrowseCase.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnBrowseCase.Location = new System.Drawing.Point(3, 4);
            this.btnBrowseCase.Name = "btnBrowseCase";
            this.btnBrowseCase.Size = new System.Drawing.Size(78, 23);
            this.btnBrowseCase.TabIndex = 0;
            this.btnBrowseCase.Text = "Browse";
            this.btnBrowseCase.UseVisualStyleBackColor = true;
            this.btnBrowseCase.Click += new System.EventHandler(this.btnBrowseCase_Click);
            // 
            // pnlImportToLocationLabel
            // 
            this.pnlImportToLocationLabel.Controls.Add(this.lblImportTo);
            this.pnlImportToLocationLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportToLocationLabel.Location = new System.Drawing.Point(0, 28);
            this.pnlImportToLocationLabel.Margin = new System.Windows.Forms.Padding(0);
            this.pnlImportToLocationLabel.Name = "pnlImportToLocationLabel";
            this.pnlImportToLocationLabel.Size = new System.Drawing.Size(108, 42);
            this.pnlImportToLocationLabel.TabIndex = 3;
            // 
            // lblImportTo
            // 
            this.lblImportTo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblImportTo.AutoSize = true;
            this.lblImportTo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImportTo.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblImportTo.Location = new System.Drawing.Point(3, 15);
            this.lblImportTo.Name = "lblImportTo";
            this.lblImportTo.Size = new System.Drawing.Size(99, 13);
            this.lblImportTo.TabIndex = 1;
            this.lblImportTo.Text = "Import location :";
            // 
            // pnlImportToLocation
            // 
            this.pnlImportToLocation.Controls.Add(this.txtImportToLocation);
            this.pnlImportToLocation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportToLocation.Location = new System.Drawing.Point(108, 28);
            this.pnlImportToLocation.Margin = new System.Windows.Forms.Padding(0);
            this.pnlImportToLocation.Name = "pnlImportToLocation";
            this.pnlImportToLocation.Size = new System.Drawing.Size(301, 42);
            this.pnlImportToLocation.TabIndex = 4;
            // 
            // txtImportToLocation
            // 
            this.txtImportToLocation.BackColor = System.Drawing.Color.White;
            this.txtImportToLocation.Location = new System.Drawing.Point(3, 11);
            this.txtImportToLocation.Name = "txtImportToLocation";
            this.txtImportToLocation.Size = new System.Drawing.Size(302, 20);
            this.txtImportToLocation.TabIndex = 1;
            // 
            // pnlImportTo
            // 
            this.pnlImportTo.Controls.Add(this.btnImportToLocation);
            this.pnlImportTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlImportTo.Location = new System.Drawing.Point(409, 28);
            this.pnlImportTo.Margin = new System.Windows.Forms.Padding(0);
            this.pnlImportTo.Name = "pnlImportTo";
            this.pnlImportTo.Size = new System.Drawing.Size(95, 42);
            this.pnlImportTo.TabIndex = 5;
            // 
            // btnImportToLocation
            // 
            this.btnImportToLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnImportToLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnImportToLocation.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnImportToLocation.Location = new System.Drawing.Point(3, 9);
            this.btnImportToLocation.Name = "btnImportToLocation";
            this.btnImportToLocation.Size = new System.Drawing.Size(78, 23);
            this.btnImportToLocation.TabIndex = 1;
            this.btnImportToLocation.Text = "Browse";
            this.btnImportToLocation.UseVisualStyleBackColor = true;
            this.btnImportToLocation.Click += new System.EventHandler(this.btnImportToLocation_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(3, 5);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(86, 13);
            this.lblHeader.TabIndex = 68;
            this.lblHeader.Text = "Import case";
            // 
            // ImportCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(506, 128);
            this.Controls.Add(this.tableLayout_Main);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ImportCase";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Import case";
            this.tableLayout_Main.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlBody.ResumeLayout(false);
            this.tableLayout_Body.ResumeLayout(false);
            this.pnlCaseLocationLabel.ResumeLayout(false);
            this.pnlCaseLocationLabel.PerformLayout();
            this.pnlImportCase.ResumeLayout(false);
            this.pnlImportCase.PerformLayout();
            this.pnlBrowseCase.ResumeLayout(false);
            this.pnlImportToLocationLabel.ResumeLayout(false);
            this.pnlImportToLocationLabel.PerformLayout();
            this.pnlImportToLocation.ResumeLayout(false);
            this.pnlImportToLocation.PerformLayout();
            this.pnlImportTo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Private_Methods
        /// <summary>
        /// Method to inialize variables
        /// </summary>
        private void InitializeLocalStrings()
        {
            // If any lookup throws, the texts already set keep their localized values and the rest
            // keep the designer texts. The error is logged and not rethrown.
            try
            {
                this.lblHeader.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_LABEL_HEADER", MessageClass.str_SelectedLanguage);

                this.lblCaseLocation.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_LABEL_CASE_LOCATION", MessageClass.str_SelectedLanguage);
                this.lblImportTo.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_LABEL_IMPORT_TO", MessageClass.str_SelectedLanguage);

                this.btnBrowseCase.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_LABEL_BROWSE_CASE", MessageClass.str_SelectedLanguage);
                this.btnImportToLocation.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_BUTTON_IMPORT_TO_LOCATION", MessageClass.str_SelectedLanguage);

                this.btnImport.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_BUTTON_IMPORT", MessageClass.str_SelectedLanguage);
                this.btnCancel.Text = MessageClass.LocaleManager.GetString("IMPORT_CASE_BUTTON_CANCEL", MessageClass.str_SelectedLanguage);
            }
            catch (Exception e)
            {
                m_objLogFile.LogError(CLASS_NAME, "InitializeLocalStrings", e);
            }
        }
        private void btnBrowseCase_Click(object sender, EventArgs e)
        {
            // The file dialog runs on its own STA thread, because common dialogs need a
            // single-threaded apartment. The picked path is passed back through SetValueToControl,
            // which marshals it onto the UI thread.
            System.Threading.Thread thread = new System.Threading.Thread(BrowseCase);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            // The thread is started and not joined, so the click handler returns right away while
            // the dialog runs on the new thread.
            thread.Start();
        }

        /// <summary>
        /// Stores the chosen collection file in m_CaseLocation and shows it in the text box. If the
        /// dialog is cancelled, both keep their earlier values.
        /// </summary>
        private void BrowseCase()
        {
            try
            {
                OpenFileDialog objOpenfileDialog = new OpenFileDialog();
                objOpenfileDialog.AddExtension = true;
                // With CheckFileExists set, the dialog refuses a name that does not exist, so OK
                // always comes with an existing file.
                objOpenfileDialog.CheckFileExists = true;
                objOpenfileDialog.CheckPathExists = true;
                objOpenfileDialog.Multiselect = false;
                // Only files ending in .Collection are listed, and a name typed without an
                // extension gets .Collection appended through AddExtension and DefaultExt.
                objOpenfileDialog.Filter = "collection|*.Collection";
                objOpenfileDialog.DefaultExt = ".Collection";


                if (objOpenfileDialog.ShowDialog() == DialogResult.OK)
                {
                    // This field is written on the browse thread and later read by ValidateInputs
                    // on the UI thread.
                    m_CaseLocation = objOpenfileDialog.FileName;
                    // Trimming here gives the text box the same form that ValidateInputs later
                    // produces, so for example "  a.Collection  " becomes "a.Collection".
                    m_CaseLocation = m_CaseLocation.Trim();

                    // The text box is updated only through SetValueToControl, because this method
                    // runs off the UI thread.
                    SetValueToControl(txtCaseLocation, m_CaseLocation);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "BrowseCase", ex);
            }
        }

        /// <summary>
        /// The signature matches SetValueToControl, so Invoke can call that method again with the
        /// same two arguments on the UI thread.
        /// </summary>
        private delegate void SetValueToControlDelegate(System.Windows.Forms.Control p_control, object p_value);
        /// <summary>
        /// Sets a control's value from any thread. When called off the UI thread, it re-enters
        /// itself on the UI thread through Invoke and waits for it to finish.
        /// </summary>
        private void SetValueToControl(Control p_control, object p_value)
        {
            try
            {
                // InvokeRequired is true when the caller is a browse thread, and false when the
                // caller is a click handler on the UI thread.
                if (this.InvokeRequired)
                    this.Invoke(new SetValueToControlDelegate(SetValueToControl), p_control, p_value);
                else
                {
                    // This matches the exact runtime type name, so only a plain TextBox is
                    // handled. Subclasses and other control types are silently left unchanged.
                    switch (p_control.GetType().FullName)
                    {
                        case "System.Windows.Forms.TextBox":
                            TextBox txtTextBox = (TextBox)p_control;
                            // Convert.ToString turns a null value into an empty string, so the
                            // text box is cleared rather than throwing.
                            txtTextBox.Text = Convert.ToString(p_value);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetValueToControl", ex);
            }
        }

        private void btnImportToLocation_Click(object sender, EventArgs e)
        {
            // Same STA-thread pattern as btnBrowseCase_Click, because FolderBrowserDialog also
            // needs an STA apartment.
            System.Threading.Thread thread = new System.Threading.Thread(BrowseImportLocation);
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Stores the chosen folder in m_ImportToLocation and shows it in the text box. Cancelling
        /// the dialog leaves both unchanged.
        /// </summary>
        private void BrowseImportLocation()
        {
            try
            {
                FolderBrowserDialog objFolderBrowserDialog = new FolderBrowserDialog();

                if (objFolderBrowserDialog.ShowDialog() == DialogResult.OK)
                {
                    // The path is written before the text box is updated, so the field already
                    // holds the choice even if the marshalled update fails and is only logged.
                    m_ImportToLocation = objFolderBrowserDialog.SelectedPath;
                    m_ImportToLocation = m_ImportToLocation.Trim();

                    SetValueToControl(txtImportToLocation, m_ImportToLocation);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "BrowseImportLocation", ex);
            }
        }

        /// <summary>
        /// The delegate has the same shape as UtilShowAlert, so Invoke can re-enter that method on
        /// the UI thread.
        /// </summary>
        private delegate DialogResult UtilShowPopup(string p_strMessage, SysFramework.Tools.Choice p_objChoice, SysFramework.Tools.IconType p_objIcon);

        /// <summary>
        /// Shows an alert on the UI thread, marshalling there if needed. Returns OK when an
        /// exception is caught.
        /// </summary>
        private DialogResult UtilShowAlert(string p_strMessage, SysFramework.Tools.Choice p_objChoice, SysFramework.Tools.IconType p_objIcon)
        {
            string METHOD_NAME = "UtilShowAlert";

            // This default is what the caller sees when the alert throws.
            DialogResult m_objResult = DialogResult.OK;

            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new UtilShowPopup(UtilShowAlert), p_strMessage, p_objChoice, p_objIcon);
                else
                    m_objResult = SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, p_strMessage, p_objChoice, p_objIcon);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return m_objResult;
        }
        /// <summary>
        /// Closes the dialog only after the user answers Yes. Answering No leaves the dialog open
        /// with nothing changed.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {

            // When UtilShowAlert catches an exception it returns OK, which is not Yes, so the form
            // stays open.
            if (UtilShowAlert(MessageClass.constants.UTIL_MSG_CANCEL_IMPORT_CASE, SysFramework.Tools.Choice.YesNo, SysFramework.Tools.IconType.Warning) == DialogResult.Yes)
            {
                // DialogResult and the cancel flag are set before Close, so the caller can read
                // both once ShowDialog returns.
                this.DialogResult = DialogResult.Cancel;
                m_IsImportCancel = true;
                this.Close();
            }
            
        }

        /// <summary>
        /// Closes with OK only when both locations have been chosen. Otherwise an alert is shown
        /// and the dialog stays open.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            // Validation runs on the UI thread, so its alerts are shown directly rather than
            // through UtilShowAlert.
            bool isProceed = ValidateInputs();

            if(!isProceed)
                return;
           
            // Setting DialogResult before Close lets the caller see OK together with the paths
            // that ValidateInputs has just stored.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns true only when both paths are non-empty. It checks the text box contents, so a
        /// path typed by hand counts as well as a browsed one. An exception
        /// returns false.
        /// </summary>
        private bool ValidateInputs()
        {
            // The result defaults to false, so an exception thrown before the final assignment is
            // reported as invalid input.
            bool _ret = false;
            try
            {
                // Re-reading the text boxes replaces the paths stored by the browse threads.
                // Clearing a box after browsing therefore fails validation, even though the field
                // once held a path.
                m_CaseLocation = txtCaseLocation.Text.Trim();
                m_ImportToLocation = txtImportToLocation.Text.Trim();

                // The case file is checked first, so when both paths are missing only its alert
                // appears.
                if (string.IsNullOrEmpty(m_CaseLocation))
                {
                   SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_IMPORT_CASE_SELECT_CASE_LOCATION, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType .Information); _ret = false; return _ret;
                }
                // This check is reached only when the case path is present. For example, with
                // "a.Collection" and an empty destination, the second alert appears and false is
                // returned.
                if (string.IsNullOrEmpty(m_ImportToLocation))
                {
                   SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName, MessageClass.constants.UTIL_MSG_SELECT_IMPORT_CASE_SELECT_IMPORT_CASE_TO_LOCATION, SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType .Information); _ret = false; return _ret;
                }
                // This is reached only when both trimmed paths are non-empty. No check is made
                // that the file or folder exists.
                _ret = true;
            }
            catch(Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ValidateInputs", ex);
            }
            return _ret;
        }



        #endregion
        //End Of Private Methods
    }
}

/*
 * Form for creating a new case or editing an existing one, chosen by which constructor is used.
 * Both constructors call Init, which builds the controls, hides the keyword and contact fields in
 * mail conversion mode and applies localized text and the common font. The caller sets
 * IsCaseEditing before the form loads and, for editing, fills the fields with AssignValues. Add
 * validates, creates the case through BusinessLogic and writes a summary file. It then runs
 * keyword insertion on a pool thread and waits on a reset event shared with BusinessLogic. Callers
 * read caseAdded, CaseSaved and CancelButtonClicked after the form closes.
 */
using System;
using Table_Column = TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.Remoting.Messaging;
using System.Xml;
using System.Drawing;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using TORTEZA.PrinoVex.MailExaminer.StorageFramework.Table_Column;
using MailExaminer.Classes;
using System.Windows.Forms;
using Logger;

namespace MailExaminer.Forms
{
    /// <summary>
    /// The form has no window border (FormBorderStyle.None), so its visible title is lblHeader
    /// inside pnlHeader rather than the window caption.
    /// </summary>
    public class NewCase : SysFramework.Tools.SysForm.SysForm
    {
        #region attributes
        private const string CLASS_NAME = "NewCase";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel pnlBack;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Main;
        private SysFramework.Tools.SysPanel.SysPanel pnlHeader;
        private SysFramework.Tools.SysLabel.SysLabel lblHeader;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox txtFax;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.TextBox txtPhone;
        private System.Windows.Forms.Label lblPhone;
        private System.Windows.Forms.TextBox txtAgency;
        private System.Windows.Forms.Label lblAgency;
        private System.Windows.Forms.TextBox txtInvestigator;
        private System.Windows.Forms.Label lblInvestigator;
        private System.Windows.Forms.TextBox txtCaseDescription;
        private System.Windows.Forms.Label lblCaseDescription;
        private System.Windows.Forms.TextBox txtCaseName;
        private System.Windows.Forms.Label lblCaseName;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnAddCase;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblRequired;

        /// <summary>
        /// Supplies every localized text in initLocalizationStrings and must be set before Init
        /// runs; if it is null, the lookup throws, the error is only logged and the designer texts
        /// remain.
        /// </summary>
        public SYSLocalLibrary.ClassResourceManager m_objLocalLibrary;
        private static ExceptionLogger m_objLogFile;

        /// <summary>
        /// Set only by the Cancel button, so closing the form any other way leaves it false.
        /// </summary>
        public bool CancelButtonClicked = false;
        private BusinessLogic m_objBusinessLogic;
        private Font f_objCommonFont;
        /// <summary>
        /// Backing field for IsCaseEditing; neither constructor sets it, so the edit constructor on
        /// its own does not lock the title and folder boxes.
        /// </summary>
        private bool m_bEditCase = false;
        /// <summary>
        /// True only after CreateCase succeeds; every other path either leaves it false or sets it
        /// false explicitly.
        /// </summary>
        public bool caseAdded = false;
        /// <summary>
        /// Holds the result of UpdateExistingCase and stays false when validation stops the save or
        /// an exception is logged.
        /// </summary>
        public bool CaseSaved = false;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.TextBox txtCsvFile;
        private System.Windows.Forms.Label lbl_csvFile;
        private System.Windows.Forms.Button btn_csv;
        private System.Windows.Forms.Label lblKeyword;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.GroupBox groupBox_Keyword;
        private System.Windows.Forms.Label lblKeywordListNote;
        private System.Windows.Forms.TableLayoutPanel tblBody;
        private System.Windows.Forms.TableLayoutPanel tblGrboxKeyword;
        private System.Windows.Forms.Panel pnlcsvInfo;
        private System.Windows.Forms.Label lblCreateCaseDir;
        private SysFramework.Tools.SysPanel.SysPanel sysPanel1;
        private System.Windows.Forms.TextBox textBoxCaseDir;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblNoteLargeSpacePath;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialogCaseDir;
        private System.Windows.Forms.Button buttonCaseFolderBrowse;
        #endregion attributes

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in this class, so it stays null and only base.Dispose
            // does any work.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewCase));
            this.pnlBack = new System.Windows.Forms.Panel();
            this.tableLayout_Main = new System.Windows.Forms.TableLayoutPanel();
            this.pnlHeader = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblHeader = new SysFramework.Tools.SysLabel.SysLabel();
            this.pnlFooter = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAddCase = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.tblBody = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_Keyword = new System.Windows.Forms.GroupBox();
            this.tblGrboxKeyword = new System.Windows.Forms.TableLayoutPanel();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.lblKeyword = new System.Windows.Forms.Label();
            this.lbl_csvFile = new System.Windows.Forms.Label();
            this.pnlcsvInfo = new System.Windows.Forms.Panel();
            this.btn_csv = new System.Windows.Forms.Button();
            this.txtCsvFile = new System.Windows.Forms.TextBox();
            this.lblKeywordListNote = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtFax = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtAgency = new System.Windows.Forms.TextBox();
            this.txtInvestigator = new System.Windows.Forms.TextBox();
            this.txtCaseDescription = new System.Windows.Forms.TextBox();
            this.lblRequired = new System.Windows.Forms.Label();
            this.lblFax = new System.Windows.Forms.Label();
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblPhone = new System.Windows.Forms.Label();
            this.lblAgency = new System.Windows.Forms.Label();
            this.lblInvestigator = new System.Windows.Forms.Label();
            this.txtCaseName = new System.Windows.Forms.TextBox();
            this.lblCaseName = new System.Windows.Forms.Label();
            this.lblCreateCaseDir = new System.Windows.Forms.Label();
            this.sysPanel1 = new SysFramework.Tools.SysPanel.SysPanel();
            this.lblNoteLargeSpacePath = new System.Windows.Forms.Label();
            this.buttonCaseFolderBrowse = new System.Windows.Forms.Button();
            this.textBoxCaseDir = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblCaseDescription = new System.Windows.Forms.Label();
            this.folderBrowserDialogCaseDir = new System.Windows.Forms.FolderBrowserDialog();
            this.pnlBack.SuspendLayout();
            this.tableLayout_Main.SuspendLayout();
            this.pnlHeader.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.tblBody.SuspendLayout();
            this.groupBox_Keyword.SuspendLayout();
            this.tblGrboxKeyword.SuspendLayout();
            this.pnlcsvInfo.SuspendLayout();
            this.sysPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBack
            // 
            this.pnlBack.BackColor = System.Drawing.Color.Transparent;
            this.pnlBack.Controls.Add(this.tableLayout_Main);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(540, 570);
            this.pnlBack.TabIndex = 0;
            // 
            // tableLayout_Main
            // 
            this.tableLayout_Main.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tableLayout_Main.ColumnCount = 1;
            this.tableLayout_Main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Main.Controls.Add(this.pnlHeader, 0, 0);
            this.tableLayout_Main.Controls.Add(this.pnlFooter, 0, 2);
            this.tableLayout_Main.Controls.Add(this.tblBody, 0, 1);
            this.tableLayout_Main.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Main.Location = new System.Drawing.Point(0, 0);
            this.tableLayout_Main.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayout_Main.Name = "tableLayout_Main";
            this.tableLayout_Main.RowCount = 3;
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 21F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayout_Main.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 33F));
            this.tableLayout_Main.Size = new System.Drawing.Size(540, 570);
            this.tableLayout_Main.TabIndex = 0;
            this.tableLayout_Main.TabStop = true;
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackgroundImage = global::MailExaminer.Properties.Resources.TitleBack;
            this.pnlHeader.Controls.Add(this.lblHeader);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.DoubleBuffer = false;
            this.pnlHeader.IsCurledEdge = false;
            this.pnlHeader.Location = new System.Drawing.Point(1, 1);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(0);
            this.pnlHeader.Movable = true;
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.pnlHeader.Size = new System.Drawing.Size(538, 21);
            this.pnlHeader.TabIndex = 1;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSize = true;
            this.lblHeader.BackColor = System.Drawing.Color.Transparent;
            this.lblHeader.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.ForeColor = System.Drawing.Color.White;
            this.lblHeader.Location = new System.Drawing.Point(3, 4);
            this.lblHeader.Movable = true;
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(69, 13);
            this.lblHeader.TabIndex = 2;
            this.lblHeader.Text = "New Case";
            // 
            // pnlFooter
            // 
            this.pnlFooter.BackgroundImage = global::MailExaminer.Properties.Resources.back3;
            this.pnlFooter.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlFooter.Controls.Add(this.btnCancel);
            this.pnlFooter.Controls.Add(this.btnAddCase);
            this.pnlFooter.Controls.Add(this.btnSave);
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFooter.Location = new System.Drawing.Point(1, 536);
            this.pnlFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.Size = new System.Drawing.Size(538, 33);
            this.pnlFooter.TabIndex = 3;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnCancel.Location = new System.Drawing.Point(435, 5);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 17;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAddCase
            // 
            this.btnAddCase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAddCase.BackColor = System.Drawing.SystemColors.Control;
            this.btnAddCase.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAddCase.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddCase.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnAddCase.Location = new System.Drawing.Point(354, 5);
            this.btnAddCase.Name = "btnAddCase";
            this.btnAddCase.Size = new System.Drawing.Size(75, 23);
            this.btnAddCase.TabIndex = 16;
            this.btnAddCase.Text = "Add";
            this.btnAddCase.UseVisualStyleBackColor = false;
            this.btnAddCase.Click += new System.EventHandler(this.btnAddCase_Click);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.SystemColors.Control;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btnSave.Location = new System.Drawing.Point(354, 5);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Visible = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tblBody
            // 
            this.tblBody.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(228)))), ((int)(((byte)(237)))), ((int)(((byte)(254)))));
            this.tblBody.ColumnCount = 4;
            this.tblBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.45749F));
            this.tblBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 78.54251F));
            this.tblBody.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tblBody.Controls.Add(this.groupBox_Keyword, 1, 6);
            this.tblBody.Controls.Add(this.txtEmail, 2, 16);
            this.tblBody.Controls.Add(this.txtFax, 2, 14);
            this.tblBody.Controls.Add(this.txtPhone, 2, 12);
            this.tblBody.Controls.Add(this.txtAgency, 2, 10);
            this.tblBody.Controls.Add(this.txtInvestigator, 2, 8);
            this.tblBody.Controls.Add(this.txtCaseDescription, 2, 4);
            this.tblBody.Controls.Add(this.lblRequired, 3, 1);
            this.tblBody.Controls.Add(this.lblFax, 1, 14);
            this.tblBody.Controls.Add(this.lblEmail, 1, 16);
            this.tblBody.Controls.Add(this.lblPhone, 1, 12);
            this.tblBody.Controls.Add(this.lblAgency, 1, 10);
            this.tblBody.Controls.Add(this.lblInvestigator, 1, 8);
            this.tblBody.Controls.Add(this.txtCaseName, 2, 1);
            this.tblBody.Controls.Add(this.lblCaseName, 1, 1);
            this.tblBody.Controls.Add(this.lblCreateCaseDir, 1, 2);
            this.tblBody.Controls.Add(this.sysPanel1, 2, 2);
            this.tblBody.Controls.Add(this.label2, 3, 2);
            this.tblBody.Controls.Add(this.lblCaseDescription, 1, 4);
            this.tblBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblBody.Location = new System.Drawing.Point(1, 23);
            this.tblBody.Margin = new System.Windows.Forms.Padding(0);
            this.tblBody.Name = "tblBody";
            this.tblBody.RowCount = 18;
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 49F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 48F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tblBody.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 5F));
            this.tblBody.Size = new System.Drawing.Size(538, 512);
            this.tblBody.TabIndex = 4;
            this.tblBody.TabStop = true;
            // 
            // groupBox_Keyword
            // 
            this.tblBody.SetColumnSpan(this.groupBox_Keyword, 2);
            this.groupBox_Keyword.Controls.Add(this.tblGrboxKeyword);
            this.groupBox_Keyword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_Keyword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_Keyword.ForeColor = System.Drawing.Color.MidnightBlue;
            this.groupBox_Keyword.Location = new System.Drawing.Point(23, 160);
            this.groupBox_Keyword.Name = "groupBox_Keyword";
            this.groupBox_Keyword.Size = new System.Drawing.Size(488, 169);
            this.groupBox_Keyword.TabIndex = 7;
            this.groupBox_Keyword.TabStop = false;
            this.groupBox_Keyword.Text = "Keywords to search";
            // 
            // tblGrboxKeyword
            // 
            this.tblGrboxKeyword.ColumnCount = 2;
            this.tblGrboxKeyword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 19.30693F));
            this.tblGrboxKeyword.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 80.69307F));
            this.tblGrboxKeyword.Controls.Add(this.txtKeywords, 1, 0);
            this.tblGrboxKeyword.Controls.Add(this.lblKeyword, 0, 0);
            this.tblGrboxKeyword.Controls.Add(this.lbl_csvFile, 0, 1);
            this.tblGrboxKeyword.Controls.Add(this.pnlcsvInfo, 1, 1);
            this.tblGrboxKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblGrboxKeyword.Location = new System.Drawing.Point(3, 17);
            this.tblGrboxKeyword.Margin = new System.Windows.Forms.Padding(0);
            this.tblGrboxKeyword.Name = "tblGrboxKeyword";
            this.tblGrboxKeyword.RowCount = 2;
            this.tblGrboxKeyword.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tblGrboxKeyword.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            this.tblGrboxKeyword.Size = new System.Drawing.Size(482, 149);
            this.tblGrboxKeyword.TabIndex = 10;
            this.tblGrboxKeyword.TabStop = true;
            // 
            // txtKeywords
            // 
            this.txtKeywords.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtKeywords.Location = new System.Drawing.Point(96, 5);
            this.txtKeywords.Multiline = true;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtKeywords.Size = new System.Drawing.Size(383, 54);
            this.txtKeywords.TabIndex = 8;
            // 
            // lblKeyword
            // 
            this.lblKeyword.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblKeyword.BackColor = System.Drawing.Color.Transparent;
            this.lblKeyword.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKeyword.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblKeyword.Location = new System.Drawing.Point(3, 22);
            this.lblKeyword.Name = "lblKeyword";
            this.lblKeyword.Size = new System.Drawing.Size(87, 20);
            this.lblKeyword.TabIndex = 21;
            this.lblKeyword.Text = "Keyword  List:";
            this.lblKeyword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_csvFile
            // 
            this.lbl_csvFile.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lbl_csvFile.BackColor = System.Drawing.Color.Transparent;
            this.lbl_csvFile.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_csvFile.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lbl_csvFile.Location = new System.Drawing.Point(4, 97);
            this.lbl_csvFile.Name = "lbl_csvFile";
            this.lbl_csvFile.Size = new System.Drawing.Size(86, 20);
            this.lbl_csvFile.TabIndex = 22;
            this.lbl_csvFile.Text = "Browse CSV :";
            this.lbl_csvFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlcsvInfo
            // 
            this.pnlcsvInfo.Controls.Add(this.btn_csv);
            this.pnlcsvInfo.Controls.Add(this.txtCsvFile);
            this.pnlcsvInfo.Controls.Add(this.lblKeywordListNote);
            this.pnlcsvInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlcsvInfo.Location = new System.Drawing.Point(93, 65);
            this.pnlcsvInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pnlcsvInfo.Name = "pnlcsvInfo";
            this.pnlcsvInfo.Size = new System.Drawing.Size(389, 84);
            this.pnlcsvInfo.TabIndex = 8;
            // 
            // btn_csv
            // 
            this.btn_csv.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_csv.BackColor = System.Drawing.SystemColors.Control;
            this.btn_csv.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btn_csv.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_csv.ForeColor = System.Drawing.Color.MidnightBlue;
            this.btn_csv.Location = new System.Drawing.Point(360, 32);
            this.btn_csv.Name = "btn_csv";
            this.btn_csv.Size = new System.Drawing.Size(27, 21);
            this.btn_csv.TabIndex = 9;
            this.btn_csv.Text = "...";
            this.btn_csv.UseVisualStyleBackColor = false;
            this.btn_csv.Click += new System.EventHandler(this.btn_csv_Click);
            // 
            // txtCsvFile
            // 
            this.txtCsvFile.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCsvFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtCsvFile.Location = new System.Drawing.Point(3, 33);
            this.txtCsvFile.Name = "txtCsvFile";
            this.txtCsvFile.ReadOnly = true;
            this.txtCsvFile.Size = new System.Drawing.Size(353, 21);
            this.txtCsvFile.TabIndex = 24;
            this.txtCsvFile.TabStop = false;
            // 
            // lblKeywordListNote
            // 
            this.lblKeywordListNote.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblKeywordListNote.BackColor = System.Drawing.Color.Transparent;
            this.lblKeywordListNote.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblKeywordListNote.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblKeywordListNote.Location = new System.Drawing.Point(-5, 16);
            this.lblKeywordListNote.Name = "lblKeywordListNote";
            this.lblKeywordListNote.Size = new System.Drawing.Size(375, 18);
            this.lblKeywordListNote.TabIndex = 23;
            this.lblKeywordListNote.Text = "(Please enter the comma separated keyword list.)";
            // 
            // txtEmail
            // 
            this.txtEmail.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtEmail.Location = new System.Drawing.Point(129, 481);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(382, 21);
            this.txtEmail.TabIndex = 14;
            // 
            // txtFax
            // 
            this.txtFax.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtFax.Location = new System.Drawing.Point(129, 446);
            this.txtFax.Name = "txtFax";
            this.txtFax.Size = new System.Drawing.Size(382, 21);
            this.txtFax.TabIndex = 13;
            this.txtFax.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFax_KeyPress);
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(129, 410);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(382, 21);
            this.txtPhone.TabIndex = 12;
            this.txtPhone.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPhone_KeyPress);
            // 
            // txtAgency
            // 
            this.txtAgency.Location = new System.Drawing.Point(129, 375);
            this.txtAgency.Name = "txtAgency";
            this.txtAgency.Size = new System.Drawing.Size(382, 21);
            this.txtAgency.TabIndex = 11;
            // 
            // txtInvestigator
            // 
            this.txtInvestigator.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtInvestigator.Location = new System.Drawing.Point(129, 341);
            this.txtInvestigator.Name = "txtInvestigator";
            this.txtInvestigator.Size = new System.Drawing.Size(382, 21);
            this.txtInvestigator.TabIndex = 10;
            // 
            // txtCaseDescription
            // 
            this.txtCaseDescription.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCaseDescription.Location = new System.Drawing.Point(129, 107);
            this.txtCaseDescription.Multiline = true;
            this.txtCaseDescription.Name = "txtCaseDescription";
            this.txtCaseDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCaseDescription.Size = new System.Drawing.Size(382, 42);
            this.txtCaseDescription.TabIndex = 6;
            // 
            // lblRequired
            // 
            this.lblRequired.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblRequired.AutoSize = true;
            this.lblRequired.BackColor = System.Drawing.Color.Transparent;
            this.lblRequired.ForeColor = System.Drawing.Color.Red;
            this.lblRequired.Location = new System.Drawing.Point(517, 28);
            this.lblRequired.Name = "lblRequired";
            this.lblRequired.Size = new System.Drawing.Size(13, 13);
            this.lblRequired.TabIndex = 18;
            this.lblRequired.Text = "*";
            this.lblRequired.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblFax
            // 
            this.lblFax.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblFax.BackColor = System.Drawing.Color.Transparent;
            this.lblFax.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFax.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblFax.Location = new System.Drawing.Point(30, 443);
            this.lblFax.Name = "lblFax";
            this.lblFax.Size = new System.Drawing.Size(93, 27);
            this.lblFax.TabIndex = 28;
            this.lblFax.Text = "Fax :";
            this.lblFax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblEmail
            // 
            this.lblEmail.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblEmail.Location = new System.Drawing.Point(30, 482);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(93, 20);
            this.lblEmail.TabIndex = 29;
            this.lblEmail.Text = "Email :";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPhone
            // 
            this.lblPhone.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblPhone.BackColor = System.Drawing.Color.Transparent;
            this.lblPhone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPhone.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblPhone.Location = new System.Drawing.Point(30, 410);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(93, 24);
            this.lblPhone.TabIndex = 27;
            this.lblPhone.Text = "Phone :";
            this.lblPhone.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblAgency
            // 
            this.lblAgency.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblAgency.BackColor = System.Drawing.Color.Transparent;
            this.lblAgency.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAgency.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblAgency.Location = new System.Drawing.Point(30, 374);
            this.lblAgency.Name = "lblAgency";
            this.lblAgency.Size = new System.Drawing.Size(93, 25);
            this.lblAgency.TabIndex = 26;
            this.lblAgency.Text = "Agency :";
            this.lblAgency.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblInvestigator
            // 
            this.lblInvestigator.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblInvestigator.BackColor = System.Drawing.Color.Transparent;
            this.lblInvestigator.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInvestigator.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblInvestigator.Location = new System.Drawing.Point(30, 343);
            this.lblInvestigator.Name = "lblInvestigator";
            this.lblInvestigator.Size = new System.Drawing.Size(93, 18);
            this.lblInvestigator.TabIndex = 25;
            this.lblInvestigator.Text = "Investigator :";
            this.lblInvestigator.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCaseName
            // 
            this.txtCaseName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.txtCaseName.Location = new System.Drawing.Point(129, 24);
            this.txtCaseName.Name = "txtCaseName";
            this.txtCaseName.Size = new System.Drawing.Size(382, 21);
            this.txtCaseName.TabIndex = 5;
            this.txtCaseName.Text = "Untitled Collection";
            this.txtCaseName.Leave += new System.EventHandler(this.txtCaseName_Leave);
            this.txtCaseName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.txtCaseName_MouseClick);
            this.txtCaseName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtCaseName_KeyPress);
            // 
            // lblCaseName
            // 
            this.lblCaseName.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCaseName.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseName.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseName.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblCaseName.Location = new System.Drawing.Point(30, 25);
            this.lblCaseName.Name = "lblCaseName";
            this.lblCaseName.Size = new System.Drawing.Size(93, 19);
            this.lblCaseName.TabIndex = 18;
            this.lblCaseName.Text = "Title :";
            this.lblCaseName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCreateCaseDir
            // 
            this.lblCreateCaseDir.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCreateCaseDir.BackColor = System.Drawing.Color.Transparent;
            this.lblCreateCaseDir.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreateCaseDir.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblCreateCaseDir.Location = new System.Drawing.Point(23, 61);
            this.lblCreateCaseDir.Name = "lblCreateCaseDir";
            this.lblCreateCaseDir.Size = new System.Drawing.Size(100, 26);
            this.lblCreateCaseDir.TabIndex = 30;
            this.lblCreateCaseDir.Text = "Collection Path :";
            this.lblCreateCaseDir.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // sysPanel1
            // 
            this.sysPanel1.Controls.Add(this.lblNoteLargeSpacePath);
            this.sysPanel1.Controls.Add(this.buttonCaseFolderBrowse);
            this.sysPanel1.Controls.Add(this.textBoxCaseDir);
            this.sysPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sysPanel1.DoubleBuffer = false;
            this.sysPanel1.IsCurledEdge = false;
            this.sysPanel1.Location = new System.Drawing.Point(126, 50);
            this.sysPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.sysPanel1.Movable = false;
            this.sysPanel1.Name = "sysPanel1";
            this.sysPanel1.PanelBorderColor = SysFramework.Tools.SysPanel.SysPanel.MyEnum.Default;
            this.sysPanel1.Size = new System.Drawing.Size(388, 49);
            this.sysPanel1.TabIndex = 31;
            // 
            // lblNoteLargeSpacePath
            // 
            this.lblNoteLargeSpacePath.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblNoteLargeSpacePath.BackColor = System.Drawing.Color.Transparent;
            this.lblNoteLargeSpacePath.Font = new System.Drawing.Font("Tahoma", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNoteLargeSpacePath.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblNoteLargeSpacePath.Location = new System.Drawing.Point(-2, 33);
            this.lblNoteLargeSpacePath.Name = "lblNoteLargeSpacePath";
            this.lblNoteLargeSpacePath.Size = new System.Drawing.Size(375, 18);
            this.lblNoteLargeSpacePath.TabIndex = 27;
            this.lblNoteLargeSpacePath.Text = "(Please select a location which has large space.)";
            // 
            // buttonCaseFolderBrowse
            // 
            this.buttonCaseFolderBrowse.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.buttonCaseFolderBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCaseFolderBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonCaseFolderBrowse.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonCaseFolderBrowse.ForeColor = System.Drawing.Color.MidnightBlue;
            this.buttonCaseFolderBrowse.Location = new System.Drawing.Point(359, 10);
            this.buttonCaseFolderBrowse.Name = "buttonCaseFolderBrowse";
            this.buttonCaseFolderBrowse.Size = new System.Drawing.Size(27, 21);
            this.buttonCaseFolderBrowse.TabIndex = 25;
            this.buttonCaseFolderBrowse.Text = "...";
            this.buttonCaseFolderBrowse.UseVisualStyleBackColor = false;
            this.buttonCaseFolderBrowse.Click += new System.EventHandler(this.buttonCaseFolderBrowse_Click);
            // 
            // textBoxCaseDir
            // 
            this.textBoxCaseDir.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.textBoxCaseDir.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxCaseDir.Location = new System.Drawing.Point(2, 10);
            this.textBoxCaseDir.Name = "textBoxCaseDir";
            this.textBoxCaseDir.ReadOnly = true;
            this.textBoxCaseDir.Size = new System.Drawing.Size(353, 21);
            this.textBoxCaseDir.TabIndex = 26;
            this.textBoxCaseDir.TabStop = false;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(517, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(13, 13);
            this.label2.TabIndex = 32;
            this.label2.Text = "*";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCaseDescription
            // 
            this.lblCaseDescription.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.lblCaseDescription.BackColor = System.Drawing.Color.Transparent;
            this.lblCaseDescription.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCaseDescription.ForeColor = System.Drawing.Color.MidnightBlue;
            this.lblCaseDescription.Location = new System.Drawing.Point(30, 112);
            this.lblCaseDescription.Name = "lblCaseDescription";
            this.lblCaseDescription.Size = new System.Drawing.Size(93, 31);
            this.lblCaseDescription.TabIndex = 19;
            this.lblCaseDescription.Text = "Description :";
            this.lblCaseDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // NewCase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(540, 570);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "New Case";
            this.Load += new System.EventHandler(this.NewCase_Load);
            this.pnlBack.ResumeLayout(false);
            this.tableLayout_Main.ResumeLayout(false);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.tblBody.ResumeLayout(false);
            this.tblBody.PerformLayout();
            this.groupBox_Keyword.ResumeLayout(false);
            this.tblGrboxKeyword.ResumeLayout(false);
            this.tblGrboxKeyword.PerformLayout();
            this.pnlcsvInfo.ResumeLayout(false);
            this.pnlcsvInfo.PerformLayout();
            this.sysPanel1.ResumeLayout(false);
            this.sysPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion Component Designer generated code

        #region Nested Declarations

        /// <summary>
        /// Matches the signature of BusinessLogic.InsertKeywordsToDB so that method can be started
        /// with BeginInvoke and finished with EndInvoke; the object parameter carries an
        /// InsertKeywordsParams.
        /// </summary>
        private delegate void InsertKeywordsToDBDelegate(object p_InsertKeywordsParams);
        #endregion Nested Declarations

        #region Constructors

        /// <summary>
        /// A single logger is shared by every instance of this form.
        /// </summary>
        static NewCase()
        {
            m_objLogFile = new ExceptionLogger("");
        }

        /// <summary>
        /// Create-mode constructor. Init builds the controls before the Save button is hidden.
        /// </summary>
        public NewCase(BusinessLogic p_objBusinessLogic, Font f_objFont, SYSLocalLibrary.ClassResourceManager p_objLocallibrary)
        {
            try
            {
                m_objLocalLibrary = p_objLocallibrary;
                m_objBusinessLogic = p_objBusinessLogic;
                f_objCommonFont = f_objFont;
                Init();
                // Save already starts hidden from the designer; hiding it again keeps create mode
                // to Add and Cancel.
                btnSave.Visible = false;
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the caller still receives a form that may be
                // only partly built.
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }

        /// <summary>
        /// Edit-mode constructor. Add is hidden and Save is shown, and keyword entry is disabled,
        /// so keywords are captured only when a case is created.
        /// </summary>
        public NewCase(BusinessLogic p_objBusinessLogic, string FormTitle, Font f_objFont, SYSLocalLibrary.ClassResourceManager p_objLocalLibrary)
        {
            try
            {
                m_objLocalLibrary = p_objLocalLibrary;
                m_objBusinessLogic = p_objBusinessLogic;
                f_objCommonFont = f_objFont;
                Init();
                // Set after Init, because Init's localization step would otherwise overwrite the
                // header with the localized caption.
                lblHeader.Text = FormTitle;
                btnAddCase.Visible = false;
                btnSave.Visible = true;
                btn_csv.Enabled = false;
                txtKeywords.Enabled = false;
            }
            catch (Exception ex)
            {
                // As with the create constructor, an error is logged and a possibly partial form
                // is still returned.
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }

        #endregion Constructord

        #region EventHandlers

        private void NewCase_Load(object sender, EventArgs e)
        {
            try
            {
                Text = MessageClass.str_CompanyName + " " + MessageClass.str_ProductName;
                // Each font is rebuilt from the control's current font, so the family and size set
                // in Init are kept and only the style changes.
                lblHeader.Font = new Font(lblHeader.Font, FontStyle.Bold);
                lblCaseName.Font = new Font(lblCaseName.Font, FontStyle.Bold);
                lblCaseDescription.Font = new Font(lblCaseDescription.Font, FontStyle.Bold);
                lblEmail.Font = new Font(lblEmail.Font, FontStyle.Bold);
                // The CSV and keyword labels are set to regular here, unlike the other labels,
                // which are set to bold.
                lbl_csvFile.Font = new Font(lbl_csvFile.Font, FontStyle.Regular);
                lblKeyword.Font = new Font(lblKeyword.Font, FontStyle.Regular);
                lblFax.Font = new Font(lblFax.Font, FontStyle.Bold);
                lblPhone.Font = new Font(lblPhone.Font, FontStyle.Bold);
                lblInvestigator.Font = new Font(lblInvestigator.Font, FontStyle.Bold);
                lblAgency.Font = new Font(lblAgency.Font, FontStyle.Bold);
                // Built from lblAgency's font, not lblKeywordListNote's own.
                lblKeywordListNote.Font = new Font(lblAgency.Font, FontStyle.Italic);

                // Buttons and the keyword group are set to bold again on load, on top of the bold
                // fonts Init already gave some of them.
                btnSave.Font = new Font(btnSave.Font, FontStyle.Bold);
                btnCancel.Font = new Font(btnCancel.Font, FontStyle.Bold);
                btnAddCase.Font = new Font(btnAddCase.Font, FontStyle.Bold);
                btn_csv.Font = new Font(btn_csv.Font, FontStyle.Bold);
                groupBox_Keyword.Font = new Font(groupBox_Keyword.Font, FontStyle.Bold);


                // IsCaseEditing must be set before the form loads. When creating, the title takes
                // a placeholder that depends on mail conversion mode. When editing, the title and
                // folder are locked.
                if (!IsCaseEditing)
                {
                    if (Features.IsMailConversionMode)
                    {
                        // The placeholder matches one of the two strings txtCaseName_MouseClick
                        // clears, so the first click into the box empties it.
                        txtCaseName.Text = "Untitled Collection";
                    }
                    else
                    {
                        txtCaseName.Text = "Untitled Case";
                    }
                    txtCaseName.Font = new Font(Font, FontStyle.Italic);
                    txtCaseName.ForeColor = Color.Gray;
                }
                else
                {
                    // With the title and folder disabled, btnSave_Click receives the name and path
                    // that AssignValues put there.
                    txtCaseName.Enabled = false;
                    buttonCaseFolderBrowse.Enabled = false;
                    textBoxCaseDir.Enabled = false;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "NewCase_Load", ex);
            }
        }
        /// <summary>
        /// The form never subscribes to these events itself, so showing and hiding any progress
        /// display is left entirely to the owner that creates the form.
        /// </summary>
        internal event HideProgressDelegate HideProgresEvent;
        internal delegate void HideProgressDelegate();
        internal event ShowProgressDelegate ShowProgresEvent;
        internal delegate void ShowProgressDelegate();


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Recorded before closing so the owner can tell a cancel from a finished add or save
            // once the form returns.
            CancelButtonClicked = true;
            Close();
        }

        private void btnAddCase_Click(object sender, EventArgs e)
        {
            bool bCaseExists = false;
            try
            {
                // An italic font marks the grey placeholder title set in NewCase_Load or
                // txtCaseName_Leave. A title that was never clicked into or typed in is rejected
                // even though its text is not empty.
                if (string.IsNullOrEmpty(txtCaseName.Text.Trim()) || txtCaseName.Font.Style == FontStyle.Italic)
                {
                    // Checks run in a fixed order: title, folder, invalid characters, email, demo
                    // limit, then duplicate. The first failure shows one alert and returns,
                    // leaving the form open for correction.
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_ENTER_CASENAME,
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    return;
                }
                // The folder box is read-only and filled only by the browse dialog, so an empty
                // value means no folder was chosen. Whether the folder still exists on disk is not
                // checked here.
                if (string.IsNullOrEmpty(textBoxCaseDir.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_ENTER_CASEDIR,
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    return;
                }
                // BusinessLogic judges the trimmed title, and focus returns to the title box so
                // the user can correct it.
                if (m_objBusinessLogic.CheckIfInvalidCharsArePresent(txtCaseName.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_INVALID_CHARS_IN_CASE_NAME,
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    txtCaseName.Focus();
                    return;
                }
                //Check email id format
                if (!String.IsNullOrEmpty(txtEmail.Text.Trim()))
                {
                    string strEmailid = txtEmail.Text.Trim();
                    // Only a loose check, requiring that both '@' and '.' appear somewhere in the
                    // address. An empty email is allowed.
                    if (!strEmailid.Contains("@") || !strEmailid.Contains("."))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                            MessageClass.constants.UTIL_MSG_ENTER_EMAILID,
                            SysFramework.Tools.Choice.OK,
                            SysFramework.Tools.IconType.Warning);
                        return;
                    }
                }

                // The case limit is checked only when this is a demo version and demo limitations
                // are switched on.
                if (MessageClass.IsDemoVersion)
                {
                    if (MessageClass.DemoVersionLimitations.ChkDemoLimitations)
                    {
                        if (m_objBusinessLogic.ChkDemoCaseLimitationReached())
                        {
                            SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                                MessageClass.constants.UTIL_MSG_NEW_CASE_DEMO_LIMITATION,
                                SysFramework.Tools.Choice.OK,
                                SysFramework.Tools.IconType.Warning);
                            caseAdded = false;
                            return;
                        }
                    }                  
                }
                // The title is lowered and trimmed before the duplicate lookup, so "Case A" and
                // "case a " are treated as the same case. CreateCase itself receives the trimmed
                // title with its casing kept.
                bCaseExists = m_objBusinessLogic.CheckIfCaseAlreadyExists(txtCaseName.Text.ToLower().Trim());
                if (bCaseExists)
                {
                    // The alert quotes the trimmed title as typed, not the lowered form used for
                    // the lookup.
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        "Collection '" + txtCaseName.Text.Trim() + "' " + MessageClass.constants.UTIL_MSG_CASE_ALREADY_EXISTS, 
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    caseAdded = false;
                    return;
                }
                // GetCaseDetails returns null if building the fields throws. In that case the next
                // line throws, and the catch below logs the error without closing the form.
                CaseTabValue p_objCaseFields = GetCaseDetails();
                // CreateCase receives the fields object and its folder path separately; the same
                // object is reused below for the shared names and the summary file.
                bool bSuccess = m_objBusinessLogic.CreateCase(p_objCaseFields, p_objCaseFields.CaseDirPath);
                if (bSuccess)
                {
                    caseAdded = true;
                    // Add is disabled as soon as the case exists, so it cannot be pressed again
                    // before the form closes.
                    btnAddCase.Enabled = false;
                    // Both shared case names take the trimmed title of the new case.
                    MessageClass.str_CaseName = p_objCaseFields.CaseName;
                    MessageClass.str_CurrentCaseName = p_objCaseFields.CaseName;
                    // Overwrites a single CaseDetails.mini file under the application path. Only
                    // the most recently added case is kept there. Errors are logged and do not
                    // stop the add.
                    SaveCaseDetails(p_objCaseFields);
                    //Insert keyword to DB
                    BusinessLogic.InsertKeywordsParams l_InsertKeywordsParams = new BusinessLogic.InsertKeywordsParams();
                    // In mail conversion mode the keyword group is hidden, so both values are
                    // normally empty and no progress is shown, but the insertion still runs.
                    l_InsertKeywordsParams.CommaSeperatedKeywordsList = txtKeywords.Text;
                    l_InsertKeywordsParams.CSVFilePath = txtCsvFile.Text;
                    // The delegate wraps InsertKeywordsToDB on this form's BusinessLogic. That is
                    // the same object whose reset event is waited on below, so both sides share
                    // one instance.
                    InsertKeywordsToDBDelegate l_InsertKeywordsDelegate = new InsertKeywordsToDBDelegate(m_objBusinessLogic.InsertKeywordsToDB);
                    // Starts keyword insertion on a thread-pool thread through the delegate's
                    // BeginInvoke. KeywordsInsertionCompleted runs when it finishes, calls
                    // EndInvoke and then sets m_InsertKeywordsResetEvent. The UI thread blocks on
                    // that event further down.
                    l_InsertKeywordsDelegate.BeginInvoke(l_InsertKeywordsParams, new AsyncCallback(KeywordsInsertionCompleted), null);
                    
                    // The progress display is raised only when there is typed keyword text or a
                    // chosen CSV path. Insertion is started, and waited on, in every case, even
                    // with no keywords at all.
                    if (!String.IsNullOrEmpty(l_InsertKeywordsParams.CommaSeperatedKeywordsList) ||
                        !String.IsNullOrEmpty(l_InsertKeywordsParams.CSVFilePath))
                    {
                        if (ShowProgresEvent != null)
                        {
                            ShowProgresEvent();
                        }
                    }
                    // Blocks the UI thread until KeywordsInsertionCompleted sets the reset event.
                    // The callback sets the event outside its try block, so the wait also ends
                    // when EndInvoke rethrows an error from the insertion. The form does not
                    // repaint while it waits.
                    m_objBusinessLogic.m_InsertKeywordsResetEvent.WaitOne();
                    // HideProgresEvent can fire twice, once from the completion callback and again
                    // here. Handlers must therefore tolerate a hide with nothing showing, and the
                    // call from the callback comes on a worker thread.
                    if (HideProgresEvent != null)
                    {
                        HideProgresEvent();
                    }
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                    "Collection '" + txtCaseName.Text + "' added successfully.",
                    SysFramework.Tools.Choice.OK,
                    SysFramework.Tools.IconType.Warning);
                }
                else
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                    MessageClass.constants.UTIL_MSG_UNABLE_ADD_CASE + txtCaseName.Text.Trim() + "'.",
                    SysFramework.Tools.Choice.OK,
                    SysFramework.Tools.IconType.Warning);
                    // A failed create clears the shared current case name, while str_CaseName
                    // keeps its earlier value.
                    MessageClass.str_CurrentCaseName = string.Empty;
                }
                // The form closes after both a successful and a failed create. Only the earlier
                // validation failures leave it open.
                Close();
            }
            catch (Exception ex)
            {
                // An exception leaves the form open. If it occurs after BeginInvoke, the keyword
                // insertion keeps running on its pool thread.
                m_objLogFile.LogError(CLASS_NAME, "btnAddCase_Click", ex);
            }
        }

        /// <summary>
        /// Completion callback for the keyword insertion, running on a thread-pool thread.
        /// EndInvoke must be called on the same delegate instance that began the call, so that
        /// instance is recovered from AsyncResult.AsyncDelegate.
        /// </summary>
        private void KeywordsInsertionCompleted(IAsyncResult asyncRes)
        {
            try
            {
                // The cast holds because the IAsyncResult returned by a delegate's BeginInvoke is
                // a System.Runtime.Remoting.Messaging.AsyncResult.
                AsyncResult objD = (AsyncResult)asyncRes;
                InsertKeywordsToDBDelegate objC = (InsertKeywordsToDBDelegate)objD.AsyncDelegate;
                // EndInvoke rethrows any exception from InsertKeywordsToDB, which skips the hide
                // call and goes to the log below.
                objC.EndInvoke(asyncRes);
                if (HideProgresEvent != null)
                {
                    HideProgresEvent();
                }
            }
            catch (Exception ex)
            {
                // The error is only logged, and btnAddCase_Click still reports the case as added
                // once the wait ends.
                m_objLogFile.LogError(CLASS_NAME, "KeywordsInsertionCompleted", ex);
            }
            // Sits outside the try block so the event is always signalled. If this call were
            // missed, btnAddCase_Click would wait forever.
            m_objBusinessLogic.m_InsertKeywordsResetEvent.Set();
        }

        /// <summary>
        /// Restores the placeholder when the title is left empty. The italic font put back here is
        /// what btnAddCase_Click tests for, so placeholder text and italic style must always change
        /// together. Text with only spaces does not count as empty here.
        /// </summary>
        private void txtCaseName_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtCaseName.Text))
            {
                // Always restores the case wording, even in mail conversion mode, where
                // NewCase_Load used the collection wording.
                txtCaseName.Text = "Untitled Case";
                txtCaseName.Font = new Font(Font, FontStyle.Italic);
                txtCaseName.ForeColor = Color.Gray;
            }
        }

        #region btnSave_Click
        /// <summary>
        /// Save path used by the edit constructor. Unlike Add, it does not reject a placeholder
        /// (italic) title, check the folder, or check for duplicates. In edit mode the title box is
        /// disabled in NewCase_Load.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtCaseName.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_ENTER_CASENAME,
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    return;
                }
                if (m_objBusinessLogic.CheckIfInvalidCharsArePresent(txtCaseName.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                        MessageClass.constants.UTIL_MSG_INVALID_CHARS_IN_CASE_NAME,
                        SysFramework.Tools.Choice.OK,
                        SysFramework.Tools.IconType.Warning);
                    return;
                }
                //Check email id format
                if (!String.IsNullOrEmpty(txtEmail.Text.Trim()))
                {
                    string strEmailid = txtEmail.Text.Trim();
                    // Uses the same loose rule as Add: only the presence of both '@' and '.' is
                    // tested.
                    if (!strEmailid.Contains("@") || !strEmailid.Contains("."))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MessageClass.str_CompanyName, MessageClass.str_ProductName,
                            MessageClass.constants.UTIL_MSG_ENTER_EMAILID,
                            SysFramework.Tools.Choice.OK,
                            SysFramework.Tools.IconType.Warning);
                        return;
                    }
                }
                // The fields are rebuilt from the form, including a fresh CaseID hashed from the
                // title, new creation and modified times and an open status. UpdateExistingCase
                // decides which of them it writes.
                CaseTabValue p_objCaseFields = GetCaseDetails();
                bool bSuccess = m_objBusinessLogic.UpdateExistingCase(p_objCaseFields);
                if (!bSuccess)
                {
                    CaseSaved = false;
                }
                else
                {
                    CaseSaved = true;
                    MessageClass.str_CurrentCaseName = txtCaseName.Text.Trim();
                    // Log the case modification event
                    string m_strLogDetailString = "Case updated :" + MessageClass.str_CaseName;
                    // The log text uses MessageClass.str_CaseName, not the name set just above.
                    m_objBusinessLogic.AddLog(MessageClass.i_CurrentCaseID, m_strLogDetailString, Table_Column.EventLabel.Modification);
                }
                // The form closes whether or not the update worked; only validation failures and
                // exceptions keep it open.
                Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "btnSave_Click", ex);
            }
        }
        #endregion

        private void txtPhone_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits, '-', '(', ')' and backspace are allowed. Any other key is swallowed by
            // setting Handled. Pasted text does not go through this check.
            char[] CharArr = { '-', '(', ')', '\b' };
            bool b = false;
            try
            {
                // Char.IsDigit accepts any Unicode decimal digit, not just 0 to 9.
                bool bResult = Char.IsDigit(e.KeyChar);
                if (!bResult)
                {
                    // A match in CharArr leaves Handled false, so the text box accepts the
                    // character.
                    for (int i = 0; i < CharArr.Length; i++)
                    {
                        if (e.KeyChar == CharArr[i])
                        {
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "txtPhone_KeyPress", ex);
            }
        }

        private void txtFax_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Uses the same character rule as txtPhone_KeyPress.
            char[] CharArr = { '-', '(', ')', '\b' };
            bool b = false;
            try
            {
                bool bResult = Char.IsDigit(e.KeyChar);
                if (!bResult)
                {
                    for (int i = 0; i < CharArr.Length; i++)
                    {
                        if (e.KeyChar == CharArr[i])
                        {
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "txtFax_KeyPress", ex);
            }
        }
     
       

        private void txtCaseName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Any key that raises KeyPress, even backspace, switches the title to the normal
            // style. After that, the placeholder check in btnAddCase_Click accepts whatever text
            // remains.
            txtCaseName.ForeColor = Color.Black;
            txtCaseName.Font = new Font(Font, FontStyle.Regular);
        }

        private void txtCaseName_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                // Clears only the two placeholder titles, compared without regard to case. Any
                // other text is kept, and the font and colour still switch to the normal style so
                // the check in btnAddCase_Click no longer sees a placeholder.
                if (txtCaseName.Text.ToLower().Equals("untitled case") ||
                    txtCaseName.Text.ToLower().Equals("untitled collection"))
                {
                    txtCaseName.Text = "";
                }
                txtCaseName.ForeColor = Color.Black;
                txtCaseName.Font = new Font(Font, FontStyle.Regular);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "txtCaseName_MouseClick", ex);
            }
        }

        /// <summary>
        /// The file dialog runs on its own STA thread because common dialogs need a single-threaded
        /// apartment. The click handler returns at once, and the chosen path reaches the text box
        /// through SetControlValue.
        /// </summary>
        private void btn_csv_Click(object sender, EventArgs e)
        {
            System.Threading.Thread threadBrowse = null;
            threadBrowse = new System.Threading.Thread(
                    new System.Threading.ThreadStart(browseThreadCall));
            threadBrowse.SetApartmentState(System.Threading.ApartmentState.STA);
            // The thread is a foreground thread by default, so an open file dialog keeps the
            // process alive even after the form closes.
            threadBrowse.Start();
        }
        private void browseThreadCall()
        {
            try
            {
                OpenFileDialog l_ofdBrowse = new OpenFileDialog();
                l_ofdBrowse.DefaultExt = "*.csv";
                // Only one .csv file can be picked, and Cancel leaves the current CSV path
                // unchanged.
                l_ofdBrowse.Multiselect = false;
                l_ofdBrowse.Filter = @"csv|*.csv";               
                DialogResult l_dlgResult = l_ofdBrowse.ShowDialog();
                if (l_dlgResult == DialogResult.OK)
                {
                    SetControlValue(txtCsvFile, l_ofdBrowse.FileName);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "browseThreadCall", ex);
            }
        }

        /// <summary>
        /// Marshals the write onto the control's owning thread through Invoke when it is called
        /// from another thread. Only TextBox is handled, matched by its exact type name, so a
        /// derived text box type is silently ignored.
        /// </summary>
        private void SetControlValue(Control p_control, Object Value)
        {
            try
            {
                if (p_control != null)
                {
                    if (p_control.InvokeRequired == true)
                    {
                        // Invoke blocks this thread until the UI thread runs this same method.
                        // There InvokeRequired is false, so the write happens.
                        p_control.Invoke(new SetControlValueDelegate(SetControlValue), new Object[] { p_control, Value });
                    }
                    else
                    {
                        string strControlType = p_control.GetType().FullName;
                        switch (strControlType)
                        {
                            case @"System.Windows.Forms.TextBox":
                                {
                                    TextBox objtxt = (TextBox)p_control;
                                    // A null value becomes an empty string through
                                    // Convert.ToString.
                                    objtxt.Text = Convert.ToString(Value);
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetControlValue", ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Its signature matches SetControlValue, so Invoke can call that method again on the UI
        /// thread.
        /// </summary>
        private delegate void SetControlValueDelegate(Control p_control, Object Value);

        #region Init
        /// <summary>
        /// InitializeComponent must run first, because everything after it uses the controls. In
        /// mail conversion mode the keyword group and the investigator fields are hidden and the
        /// form is shrunk to 235 pixels high. The common font is applied to all controls before the
        /// bold overrides.
        /// </summary>
        private void Init()
        {
            string strFunctionName = @"Init";
            try
            {
                InitializeComponent();
                if (Features.IsMailConversionMode)
                {
                    // Hiding the group also hides the keyword box, the CSV box and the browse
                    // button, so Add then passes empty keyword data.
                    groupBox_Keyword.Visible = false;
                    lblInvestigator.Visible = false;
                    lblAgency.Visible = false;
                    lblPhone.Visible = false;
                    lblFax.Visible = false;
                    lblEmail.Visible = false;

                    txtInvestigator.Visible = false;
                    txtAgency.Visible = false;
                    txtPhone.Visible = false;
                    txtFax.Visible = false;
                    txtEmail.Visible = false;
                    // Only the height shrinks: the width keeps the font scaling applied to the children.
                    ClientSize = new System.Drawing.Size(ClientSize.Width, 235);
                }

                // Localized texts replace the designer texts after the controls exist.
                initLocalizationStrings();
                RegisterControlEvents(Controls);
                // SetFont is skipped when no BusinessLogic was given. The bold font below is still
                // built from f_objCommonFont, and if that is null the next line throws, which is
                // logged and leaves the remaining fonts unset.
                if (m_objBusinessLogic != null)
                {
                    m_objBusinessLogic.SetFont(f_objCommonFont, Controls);
                }
                // Set after SetFont so that the bold font is not replaced by the common font.
                Font l_objBoldFont = new Font(f_objCommonFont, FontStyle.Bold);
                btnAddCase.Font = l_objBoldFont;
                btnCancel.Font = l_objBoldFont;
                btnSave.Font = l_objBoldFont;
                lblHeader.Font = l_objBoldFont;
                // This label gets a fixed font instead of one derived from the common font.
                lblCreateCaseDir.Font = new Font("Tahoma", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }

        /// <summary>
        /// Used only to re-enter ShowProgressDialog through Invoke on this form's thread.
        /// </summary>
        private delegate void ShowProgressDialogDelegate(SendForReviewProgress p_Progress);
        /// <summary>
        /// Shows the progress form modally on this form's thread, so the call blocks until that
        /// form closes.
        /// </summary>
        private void ShowProgressDialog(SendForReviewProgress p_Progress)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new ShowProgressDialogDelegate(ShowProgressDialog), new object[] { p_Progress });
                }
                else
                {
                    p_Progress.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ShowProgressDialog", ex);
            }
        }
        /// <summary>
        /// Used only to re-enter CloseProgressForm through Invoke on the progress form's thread.
        /// </summary>
        private delegate void CloseProgressFormDelegate(ref SendForReviewProgress p_progress);        
        /// <summary>
        /// Closes the progress form on its own thread, marshalling the call there when needed. A
        /// null form is ignored.
        /// </summary>
        private void CloseProgressForm(ref SendForReviewProgress p_progress)
        {
            try
            {
                if (p_progress != null)
                {
                    if (p_progress.InvokeRequired == true)
                    {
                        // Invoke is called on the progress form itself, so the close runs on the
                        // thread that created that form, which may differ from this form's thread.
                        p_progress.Invoke(new CloseProgressFormDelegate(CloseProgressForm), new object[] { p_progress });
                    }
                    else
                    {
                        p_progress.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "CloseProgressForm", ex);
            }
        }
        #endregion

        #region initLocalizationStrings
        private void initLocalizationStrings()
        {
            string strFunctionName = @"btnAddFile_Click";
            try
            {
                // Each text is looked up by a fixed key in the language held in
                // MessageClass.str_SelectedLanguage when the form is built. Changing the language
                // later does not update an open form.
                lblHeader.Text = m_objLocalLibrary.GetString("NEWCASEFORM_CAPTION_FORMHEADER", MessageClass.str_SelectedLanguage);
                lblCaseName.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_TITLE", MessageClass.str_SelectedLanguage);
                lblAgency.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_AGENCY", MessageClass.str_SelectedLanguage);
                lblCaseDescription.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_DESCRIPTION", MessageClass.str_SelectedLanguage);
                lblEmail.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_EMAIL", MessageClass.str_SelectedLanguage);
                lblFax.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_FAX", MessageClass.str_SelectedLanguage);
                lblInvestigator.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_INVESTIGATOR", MessageClass.str_SelectedLanguage);
                lblPhone.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_PHONE", MessageClass.str_SelectedLanguage);
                lbl_csvFile.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_CSV_FILE", MessageClass.str_SelectedLanguage);
                lblKeyword.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_KEYWORD", MessageClass.str_SelectedLanguage);
                lblKeywordListNote.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_KEYWORD_NOTE", MessageClass.str_SelectedLanguage);
                lblCreateCaseDir.Text = m_objLocalLibrary.GetString("NEWCASEFORM_LABEL_COLLECTION_DIR", MessageClass.str_SelectedLanguage);
                lblNoteLargeSpacePath.Text = m_objLocalLibrary.GetString("NOTE_PLEASE_SELECT_LOCATION", MessageClass.str_SelectedLanguage);

                btnSave.Text = m_objLocalLibrary.GetString("COMMON_ACTION_SAVECASE", MessageClass.str_SelectedLanguage);
                btnCancel.Text = m_objLocalLibrary.GetString("COMMON_ACTION_CANCEL", MessageClass.str_SelectedLanguage);
                btnAddCase.Text = m_objLocalLibrary.GetString("COMMON_ACTION_ADDCASE", MessageClass.str_SelectedLanguage);

                groupBox_Keyword.Text = m_objLocalLibrary.GetString("GROUPBOX_KEYWORD", MessageClass.str_SelectedLanguage);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }
        #endregion initLocalizationStrings

        #region SetTabIndex
        /// <summary>
        /// Sets a fixed tab order.
        /// </summary>
        private void SetTabIndex()
        {
            string strFunctionName = @"SetTabIndex";
            try
            {
                // Numbering starts at 20. Add is not listed, so it keeps the index set by the
                // designer.
                txtCaseName.TabIndex = 20;
                txtCaseDescription.TabIndex = 21;
                txtKeywords.TabIndex = 22;
                btn_csv.TabIndex = 23;
                txtInvestigator.TabIndex = 24;
                txtAgency.TabIndex = 25;
                txtPhone.TabIndex = 26;
                txtFax.TabIndex = 27;
                txtEmail.TabIndex = 28;
                btnSave.TabIndex = 29;
                btnCancel.TabIndex = 30;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
            }
        }
        #endregion SetTabIndex

        #region GetCaseDetails
        private CaseTabValue GetCaseDetails()
        {
            string strFunctionName = @"GetCaseDetails";
            CaseTabValue p_objCaseFields = null;
            try
            {
                p_objCaseFields = new CaseTabValue();
                p_objCaseFields.CaseName = txtCaseName.Text.Trim();
                p_objCaseFields.CaseDescription = txtCaseDescription.Text.Trim();
                p_objCaseFields.CaseInvestigator = txtInvestigator.Text.Trim();
                p_objCaseFields.Agency = txtAgency.Text.Trim();
                p_objCaseFields.Phone = txtPhone.Text.Trim();
                p_objCaseFields.Fax = txtFax.Text.Trim();
                p_objCaseFields.Email = txtEmail.Text.Trim();
                // Both dates come from the local time formatted through ToString with the current
                // culture, so their text depends on the machine's regional settings.
                p_objCaseFields.CaseCreationDate = DateTime.Now.ToString();
                p_objCaseFields.LastModifiedDate = DateTime.Now.ToString();
                p_objCaseFields.CaseStatus = MessageClass.constants.Case.CASE_STATUS_OPEN.ToString();
                // The database path starts empty, and nothing on this form fills it.
                p_objCaseFields.CaseDatabasePath = string.Empty;
                p_objCaseFields.CaseDirPath = textBoxCaseDir.Text.Trim();
                // The case ID is derived from the trimmed title through GetCaseNameMd5. Two cases
                // with the same title would therefore get the same ID.
                p_objCaseFields.CaseID = m_objBusinessLogic.GetCaseNameMd5(txtCaseName.Text.Trim());
                
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
            finally
            {
                strFunctionName = null;
            }
            return p_objCaseFields;
        }
        #endregion GetCaseDetails

        #region SaveCaseDetails
        private void SaveCaseDetails(CaseTabValue p_CaseTabValue)
        {
            try
            {
                if (p_CaseTabValue != null)
                {
                    // The document holds one CaseDetails root with a single Collection element
                    // whose attributes carry the case fields. No XML declaration is added, and the
                    // folder path and CaseID are not written.
                    XmlDocument xDocument = new XmlDocument();
                    XmlElement xElementRoot = xDocument.CreateElement("CaseDetails");
                    XmlElement xeleCaseRoot = xDocument.CreateElement(@"Collection");
                    // SetAttribute values are escaped when the document is saved, so quotes or
                    // angle brackets in a field do not break the XML.
                    xeleCaseRoot.SetAttribute(@"CaseName", p_CaseTabValue.CaseName);
                    xeleCaseRoot.SetAttribute(@"CaseDescription", p_CaseTabValue.CaseDescription);
                    xeleCaseRoot.SetAttribute(@"CaseInvestigator", p_CaseTabValue.CaseInvestigator);
                    xeleCaseRoot.SetAttribute(@"Agency", p_CaseTabValue.Agency);
                    xeleCaseRoot.SetAttribute(@"Phone", p_CaseTabValue.Phone);
                    xeleCaseRoot.SetAttribute(@"Fax", p_CaseTabValue.Fax);
                    xeleCaseRoot.SetAttribute(@"Email", p_CaseTabValue.Email);
                    xeleCaseRoot.SetAttribute(@"CreationDate", p_CaseTabValue.CaseCreationDate);
                    xeleCaseRoot.SetAttribute(@"ModifiedDate", p_CaseTabValue.LastModifiedDate);
                    xeleCaseRoot.SetAttribute(@"CaseStatus", p_CaseTabValue.CaseStatus);
                    xeleCaseRoot.SetAttribute(@"CaseDatabasePath", p_CaseTabValue.CaseDatabasePath);
                    xElementRoot.AppendChild(xeleCaseRoot);
                    xDocument.AppendChild(xElementRoot);
                    // Any trailing backslashes are removed before a single one is added. For
                    // example, "C:\App\" becomes "C:\App\CaseDetails.mini".
                    xDocument.Save(MessageClass.str_AppDestinationPath.TrimEnd(new char[] { '\\' }) + @"\CaseDetails.mini");
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, @"SaveCaseDetails", ex);
            }
        }
        #endregion SaveCaseDetails

        #region AssignValues
        /// <summary>
        /// Fills the form from an existing case for editing. A null argument leaves the fields
        /// unchanged.
        /// </summary>
        internal void AssignValues(MessageClass.CaseDetailsUI p_objCaseUI)
        {
            string strFunctionName = @"AssignValues";
            try
            {
                if (p_objCaseUI == null)
                {
                    return;
                }
                // Only the text boxes are filled. When this is called before the form loads with
                // IsCaseEditing set, NewCase_Load disables the title and folder without
                // overwriting these values, because the placeholder is only set when not editing.
                txtCaseName.Text = p_objCaseUI.CaseName;
                txtCaseDescription.Text = p_objCaseUI.Description;
                txtInvestigator.Text = p_objCaseUI.Investigator;
                txtAgency.Text = p_objCaseUI.Agency;
                txtPhone.Text = p_objCaseUI.Phone;
                txtFax.Text = p_objCaseUI.Fax;
                txtEmail.Text = p_objCaseUI.Email;
                // CollectionPath fills the read-only folder box, which GetCaseDetails later reads
                // as CaseDirPath.
                textBoxCaseDir.Text = p_objCaseUI.CollectionPath;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, strFunctionName, ex);
            }
        }
        #endregion AssignValues

        #endregion Others

        #region IsCaseEditing
        /// <summary>
        /// A plain flag with no side effects; setting it after the form has loaded changes nothing
        /// on screen.
        /// </summary>
        internal bool IsCaseEditing
        {
            get
            {
                return m_bEditCase;
            }
            set
            {
                m_bEditCase = value;
            }
        }
        #endregion

        /// <summary>
        /// The chosen folder is stored exactly as returned. Cancelling keeps the previous path.
        /// </summary>
        private void buttonCaseFolderBrowse_Click(object sender, EventArgs e)
        {
            // The same dialog instance is reused, so its SelectedPath from an earlier choice
            // carries over to the next browse.
            if (folderBrowserDialogCaseDir.ShowDialog() == DialogResult.OK)
            {
                textBoxCaseDir.Text = folderBrowserDialogCaseDir.SelectedPath;
            }
        }

    }
}

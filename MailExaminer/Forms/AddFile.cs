/*
 * Declares the fields of a partial Windows Forms dialog built on SysForm: the controls of its
 * tabbed layout, internal state that other code in the assembly can read or set, and private
 * references to helper objects. The controls include a path text box with browse, add and remove
 * buttons, a grid of queued files, and quick and advanced scan radio buttons. They also include
 * host, port, user name and password boxes, throttling and date-filter inputs, and a find tab with
 * per-format check boxes, a drive picker and a results grid. Dispose releases the designer's
 * component container and then hands off to the base form's cleanup.
 */
namespace MailExaminer.Forms
{
    using MailExaminer.Classes;
    using static MailExaminer.Classes.MessageClass;
    using PresentationControls;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using SysFrameWork = SysFramework.Tools;

    public partial class AddFile : SysFrameWork.SysForm.SysForm
    {
        #region Fields

        #region Public Fields

        /// <summary>
        /// A const is copied into every assembly that reads it when that assembly is compiled, so a
        /// changed value reaches other assemblies only after they are rebuilt.
        /// </summary>
        public const string CLASS_NAME = "AddFile";

        #endregion Public Fields

        #region Private Fields

        #region Internal Fields

        /// <summary>
        /// These strings and the flags below are internal, so any code in the same assembly can
        /// read or overwrite them; nothing in this file assigns them, so they start as null or
        /// false.
        /// </summary>
        internal string m_SingleFileTabPageName;
        internal string m_BulkFileTabPageName;        
        internal string m_FindFileTabPage;
        internal bool m_listViewSelected;
        internal bool m_CancelClicked;
        internal string m_strSelectedLanguage;
        /// <summary>
        /// Both dictionaries are created empty with the form, so callers can add entries without a
        /// null check. They use the default string comparer, which is ordinal and case-sensitive,
        /// so two paths that differ only in letter case become separate entries. Adding an existing
        /// key with Add throws ArgumentException, while the indexer overwrites the entry.
        /// </summary>
        internal Dictionary<string, XMLFileValues> FilesToScan = new Dictionary<string, XMLFileValues>();
        internal Dictionary<string, XMLFileValues> E01FilesToScan = new Dictionary<string, XMLFileValues>();

        #endregion Internal Fields

        private SYSLocalLibrary.ClassResourceManager m_objLocalLibrary;
        private Font f_objCommonFont;

        private System.Windows.Forms.Panel pnlMail;
        private System.Windows.Forms.TabControl tabCntrlAddFiles;
        private System.Windows.Forms.TabPage tbPageAddFile;
        private System.Windows.Forms.TabPage tbPageBulk;

        /// <summary>
        /// Set to null explicitly and not assigned in this file, so calling a member on it before
        /// it is assigned throws NullReferenceException.
        /// </summary>
        private BusinessLogic m_objBusinessLogic = null;
        private AllFilePresenter m_objAllPresenter = null;
        /// <summary>
        /// ArrayList stores elements as object, so each read needs a cast, and a wrong cast fails
        /// only at run time.
        /// </summary>
        private ArrayList AllSupportedSourceTypes;

        private GetSelectedFilesDetailsDelegate bt;
        private List<string> m_SelectedDrives;
        private bool m_IsStopSearch;

        private Control m_parent;
        private bool m_movable;
        private bool IsCheckOnce;
        /// <summary>
        /// Point is a struct, so this holds (0, 0) until assigned rather than null.
        /// </summary>
        private Point TabControlMouseDownLocation;
        /// <summary>
        /// A reference field, so it is null until a cell is stored in it.
        /// </summary>
        private DataGridViewCell currentCell;

        #region Controls

        /// <summary>
        /// Designer-generated container that tracks components needing disposal; it can stay null
        /// when the form adds no such components, which is why Dispose tests it first.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.TableLayoutPanel tableLayout_Main;
        private SysFrameWork.SysPanel.SysPanel pnlHeader;
        private SysFrameWork.SysLabel.SysLabel lblHeader;
        private System.Windows.Forms.Panel pnlFooter;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnAddFile;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.TableLayoutPanel tableLayout_Body;
        private System.Windows.Forms.ListView listView_SupportedTypes;
        private System.Windows.Forms.ColumnHeader SupportedTypes;
        private System.Windows.Forms.Label lblEdbMessage;
        private System.Windows.Forms.Button btnBrowse;
        private System.Windows.Forms.Label lblSelectFile;
        private System.Windows.Forms.TextBox txtSelectedFilePath;
        private System.Windows.Forms.TableLayoutPanel tblAddFolderBase;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Label lblSelectFolder;
        private System.Windows.Forms.TableLayoutPanel tblMainBase;
        private System.Windows.Forms.Panel pnlSelectFileBtn;
        private System.Windows.Forms.TableLayoutPanel tblButtons;
        private System.Windows.Forms.Button btnAddFolder;
        private System.Windows.Forms.Button btnRemoveFile;
        private System.Windows.Forms.Label lblNoteForDup;
        private System.Windows.Forms.GroupBox grbScanMode;
        private System.Windows.Forms.Label labelAdvanceModeDescription;
        private System.Windows.Forms.Label labelQuickModeDescription;
        private System.Windows.Forms.RadioButton radioButton_Advance;
        private System.Windows.Forms.RadioButton radioButton_Quick;
        private System.Windows.Forms.DataGridView dgvTempFiles;
        private System.Windows.Forms.Button btnAddFileFolder;
        private System.Windows.Forms.Panel pnlAddFileBtn;
        private System.Windows.Forms.Panel pnlAddFolder;
        private System.Windows.Forms.Panel pnlRemoveBtn;
        private System.Windows.Forms.Panel pnl_CloudeReader1;
        private System.Windows.Forms.Panel pnl_CloudeReader2;

        private System.Windows.Forms.Label lbl_Password;
        private System.Windows.Forms.Label lbl_UserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.Label lbl_PortNumber;
        private System.Windows.Forms.Label lbl_HostName;
        private System.Windows.Forms.TextBox txtPortNumber;
        private System.Windows.Forms.TextBox txtHostName;
        private System.Windows.Forms.TableLayoutPanel tableLayout_cloudReader;
        private System.Windows.Forms.Panel pnlCheckBoxes;
        private System.Windows.Forms.Panel pnlSeperator1;
        private System.Windows.Forms.Panel pnl_Separator2;
        private System.Windows.Forms.CheckBox checkBox_throttling;
        private System.Windows.Forms.CheckBox checkBox_dateFilter;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.Label lbl_BPS;
        private System.Windows.Forms.TextBox textBox_PERCENT;
        private System.Windows.Forms.TextBox txtbx_BPS;
        private System.Windows.Forms.DateTimePicker dateTimePicker_To;
        private System.Windows.Forms.Label label_From;
        private System.Windows.Forms.Panel pnl_filter_Throttling;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_Filter_Throttling;
        private System.Windows.Forms.Panel panel_Filter;
        private System.Windows.Forms.Panel panel_Throttling;
        private System.Windows.Forms.Label lbl_date_to;
        private System.Windows.Forms.DateTimePicker dateTimePicker_From;
        private System.Windows.Forms.TabPage tbPageFind;
        private System.Windows.Forms.TableLayoutPanel tlpFinder;
        private System.Windows.Forms.CheckBox cbIncrediMail;
        private System.Windows.Forms.CheckBox cbBAT;
        private System.Windows.Forms.CheckBox cbEDB;
        private System.Windows.Forms.CheckBox cbMSG;
        private System.Windows.Forms.CheckBox cbEudora;
        private System.Windows.Forms.CheckBox cbOlm;
        private System.Windows.Forms.CheckBox cbOST;
        private System.Windows.Forms.CheckBox cbLotusNotes;
        private System.Windows.Forms.CheckBox cbMBOX;
        private System.Windows.Forms.CheckBox cbDBX;
        private System.Windows.Forms.CheckBox cbPST;
        private System.Windows.Forms.Button btnSearching;
        private System.Windows.Forms.DataGridView dgvSearchFiles;
        private DataGridViewCheckBoxColumn SelectAll;
        private DataGridViewTextBoxColumn FileName;
        private DataGridViewTextBoxColumn FilePath;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn FileSize;
        private SysFrameWork.SysPanel.SysPanel sysPanel1;
        private SysFrameWork.SysPanel.SysPanel pnlCcbDrives;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox checkBox3;
        private CheckBoxComboBox cbAllDrives;
        private SysFramework.Tools.SysLabel.SysLabel lblSelectType;
        private SysFramework.Tools.SysPanel.SysPanel pnlSelectType;
        private System.Windows.Forms.CheckBox cbEML;
        private System.Windows.Forms.Panel pnlSearching;
        private System.Windows.Forms.PictureBox pcSearching;

        #endregion Controls

        #endregion Private Fields

        #endregion Fields

        #region Methods

        #region Protected Methods

        /// <summary>
        /// Standard dispose pattern: disposing is true on an explicit Dispose call and false when
        /// run from a finalizer, where other managed objects such as the container may already be
        /// finalized and must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                // Disposing the container disposes each component that was added to it, so those
                // components need no separate cleanup here.
                components.Dispose();
            }

            // Runs whether or not disposing is true, so the base class still performs its own
            // cleanup on both paths; leaving it out would skip that cleanup entirely.
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #endregion Methods
    }
}

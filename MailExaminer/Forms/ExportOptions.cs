/*
 * Presents a dialog that gathers an output format, a destination folder, a naming convention, an
 * export mode and folder options, checks them when OK is pressed, and hands them to the caller
 * through public fields and read-only properties. The constructor runs Init, which builds the
 * controls and fills the format list and the naming conventions. Load then sorts the formats,
 * focuses PDF and restores the choices that SavePrivOptions last wrote to a DataContract file in
 * the application folder. Changing the format or the export mode builds an ExportOptionsUsability
 * description, and EnableOrDisableGroupBoxes applies it to the group boxes. When the folder tree
 * is shown, the caller fills it with AssignTreeView, mailbox folders are loaded from the case
 * database on first expand, and checking nodes keeps FolderExpDic in step through
 * BusinessLogic.AddFolderInDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SysCNAPI = TORTEZA.PrinoVex.MailExaminer.StorageFramework;
using SysLocalLib = SYSLocalLibrary;
using SysMessageTypeLib = TORTEZA.SysMessagingItems;
using System.ServiceProcess;
using System.Configuration;
using SysFrameworkLib = SysFramework.Tools;
using System.Runtime.Serialization;
using System.IO;
using System.Threading;
using System.Text.RegularExpressions;
using SysFramework.Tools;

namespace MailExaminer.Forms
{
    public partial class ExportOptions : SysFrameworkLib.SysForm.SysForm
    {
        #region Class level variables.
        // SysForm Name.
        public const string CLASS_NAME = "ExportOptions";

        /// <summary>
        /// Delegate for reporting that the export drive is full.
        /// </summary>
        public delegate void ExportDriveFullInfo();

        /// <summary>
        /// Member variables to hold the values of properties MergeExportedFiles, MaintainFolderHierarchy, CreatePrinoVexFolder, ExcludeDuplicates, Canceled.
        /// </summary>

        #region Export options
        private bool m_bMergeExportedFiles;
        /// <summary>
        /// Kept in step with checkBox_MaintainFolderHierarchy by its CheckedChanged handler and
        /// read through MaintainFolderHirarchy.
        /// </summary>
        private bool m_bMaintainFolderHirarchy;
        /// <summary>
        /// Mirrors checkBox_CreatePrinoVex. Its handler also controls checkBox_MergeFiles, which is
        /// enabled only while this box is checked.
        /// </summary>
        private bool m_bCreatePrinoVexFolder;
        /// <summary>
        /// Mirrors checkBox_ExcludeDup through ckBoxExcludeDup_CheckedChanged.
        /// </summary>
        private bool m_bExcludeDuplicates;
        /// <summary>
        /// Set or cleared in systreeFolders_AfterCheck when the node named after the current case
        /// plus "_Deleted" is checked or unchecked. It is false until then.
        /// </summary>
        public bool m_IsDeletedNodeSelected;
        #endregion

        /// <summary>
        /// Set only by the Cancel button handler. The Cancel button is also the form's
        /// CancelButton, so pressing Escape reaches the same handler.
        /// </summary>
        bool m_bCanceled;

        #region Public member variables
        /// <summary>
        /// Static, so every ExportOptions instance shares one logger. Every catch block in the
        /// class reports through it with CLASS_NAME and a method name.
        /// </summary>
        public static Logger.ExceptionLogger m_objLogFile = new Logger.ExceptionLogger("");
        /// <summary>
        /// Filled by Browse and, at OK, from the text box.
        /// </summary>
        public string m_strDestPath;
        /// <summary>
        /// Trimmed text of the chosen list item. It is set only when OK passes every check.
        /// </summary>
        public string m_strSelectedExportType;
        /// <summary>
        /// Text of the naming-convention combo box at the moment OK is accepted.
        /// </summary>
        public string m_strNamingConvention;
        /// <summary>
        /// Stays empty unless the print path in button_OK_Click gets a printer back from
        /// PrintOptions. NumberOfCopies likewise keeps its constructor default of 1 otherwise.
        /// </summary>
        public string PrinterName;
        public int NumberOfCopies;
        #endregion

        /// <summary>
        /// Taken from MessageClass.LocaleManager in the constructor. When it is null,
        /// initLocalizationStrings leaves the designer's English captions in place.
        /// </summary>
        SysLocalLib.ClassResourceManager m_objLocalLibrary;
        /// <summary>
        /// Member variable to hold reference to Font sent by MainForm. This is set when we recreate the main form GUI in the form of TableLayout.
        /// </summary>
        private System.Drawing.Font f_objCommonFont;

        /// <summary>
        /// Member variable to hold references to the options set by the user for "PDF" export type.
        /// </summary>
        TORTEZA.Writer.SysWriterCommon.PDFSettings m_objpdfPageDetails = null;
        /// <summary>
        /// Supplies fonts, export types, naming conventions, icons, tree helpers and folder data,
        /// and is also handed to ExportPDFOption. The constructor stores it before calling Init,
        /// which uses it at once.
        /// </summary>
        MailExaminer.Classes.BusinessLogic m_objBusinessLogic;
        #endregion

        #region Properties
        /// <summary>
        /// Null until the PDF settings link returns settings or OK is accepted with PDF as the
        /// format. The OK path replaces whatever the link set.
        /// </summary>
        public TORTEZA.Writer.SysWriterCommon.PDFSettings PDFPageInfo { get { return m_objpdfPageDetails; } }


        /// <summary>
        /// These four flags are written only by the check boxes' CheckedChanged handlers. They
        /// therefore follow the boxes' state, including changes made from code, such as in
        /// SetPrev_options.
        /// </summary>
        public bool MergeExportedFiles { get { return m_bMergeExportedFiles; } }
        public bool MaintainFolderHirarchy { get { return m_bMaintainFolderHirarchy; } }
        public bool CreatePrinoVexFolder { get { return m_bCreatePrinoVexFolder; } }
        public bool ExcludeDuplicates { get { return m_bExcludeDuplicates; } }

        /// <summary>
        /// True only after the Cancel button handler has run. Accepting with OK leaves it false.
        /// </summary>
        public bool Canceled { get { return m_bCanceled; } }

        /// <summary>
        /// Folders picked in the tree for export, maintained by
        /// BusinessLogic.AddFolderInDictionary. Init creates it only when the tree is shown, so
        /// otherwise it stays null and OK skips its empty-selection check.
        /// </summary>
        private Dictionary<string, MailXaminerCommonUtility.ExportValue> m_objFolderExpDic;
        public Dictionary<string, MailXaminerCommonUtility.ExportValue> FolderExpDic { get { return m_objFolderExpDic; } }

        /// <summary>
        /// Category icons from the business logic. The format list uses them, and OK hands them to
        /// PrintOptions as imageListPrinterOptions.
        /// </summary>
        ImageList m_CategoryIconsImageList;

        #region ExportOption
        /// <summary>
        /// Has the same signature as EnableOrDisableGroupBoxes so that method can be re-entered
        /// through Invoke.
        /// </summary>
        internal delegate void EnableOrDisableControl(ExportOptionsUsability optionsUsability);

        /// <summary>
        /// Describes which group boxes a format or export mode allows. Every flag starts false, so
        /// a fresh instance disables everything and callers set only what they want enabled.
        /// </summary>
        internal class ExportOptionsUsability
        {
            internal bool EnableExportTypesGroupBox;
            internal bool EnableOptionsGroupBox;
            internal bool EnableNamingConventionGroupBox;
            internal bool EnableGroupBoxDestination;
            internal bool EnableMaintainFolderFierarchy;
            /// <summary>
            /// Read only when EnableOptionsGroupBox is false. In that case the options group stays
            /// enabled and each check box follows customizeOption instead.
            /// </summary>
            internal bool ApplyCustomizeOption;
            /// <summary>
            /// Must be non-null for ApplyCustomizeOption to take effect.
            /// </summary>
            internal ExportCustomizeEnableGroupBoxOption customizeOption;
            public ExportOptionsUsability()
            {
            }
        }

        /// <summary>
        /// Per-check-box enabling used by the customize path in EnableOrDisableGroupBoxes. Any flag
        /// left false disables its box.
        /// </summary>
        internal class ExportCustomizeEnableGroupBoxOption
        {
            internal bool EnableExcludeDuplicate;
            internal bool MergeExportedFile;
            internal bool CreateTopFolder;
            /// <summary>
            /// Applied first. EnableOrDisableGroupBoxes then overwrites the hierarchy box with
            /// EnableMaintainFolderFierarchy.
            /// </summary>
            internal bool MaintainFolderHierarchy;

            public ExportCustomizeEnableGroupBoxOption()
            {
            }
        }

        /// <summary>
        /// Export mode picked with the two radio buttons. It is copied into m_ExportOptionSelected
        /// when OK is accepted.
        /// </summary>
        public enum ExportOption
        {
            Message,
            Header
        }

        /// <summary>
        /// Holds Message, the enum's first value, until OK sets it from radioButton_Header.
        /// </summary>
        public ExportOption m_ExportOptionSelected;
        #endregion ExportOption
        #endregion Class level variables.

        #region Constructors
        /// <summary>
        /// Constructor taking the business logic, the common font and whether the folder tree is shown.
        /// </summary>
        public ExportOptions(MailExaminer.Classes.BusinessLogic objBusinessLogic, Font f_objFont, bool p_ShowTreeView)
        {
            // These defaults reach the caller when the chosen format is not print or when no
            // printer list comes back.
            PrinterName = "";
            NumberOfCopies = 1;
            // A failure anywhere in this block is logged and swallowed, so the form can still be
            // shown with whatever Init managed to build.
            try
            {
                m_objLocalLibrary = MailExaminer.Classes.MessageClass.LocaleManager;
                f_objCommonFont = f_objFont;
                m_objBusinessLogic = objBusinessLogic;
                // Init must come after the font and the business logic are stored, because it
                // applies the font and fills the lists through the business logic.
                Init(p_ShowTreeView);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
        }
        #endregion Constructors

        #region Controls' events
        /// <summary>
        /// Fired when the form loads.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExportOptions_Load(object sender, EventArgs e)
        {
            // Stays false when the EnableExportMode setting is missing or is not a boolean, and
            // false hides the Message/Header row.
            bool p_ShowExportTypes = false;
            try
            {
                // The PDF link starts hidden. The format handler called below shows it when PDF is
                // the focused item.
                lnklblpdfSettings.Visible = false;

                // The list is sorted before anything relies on item positions. The index that
                // SavePrivOptions saves and SetPrev_options restores is therefore a position in
                // this sorted order.
                listView_ExportOptions.Sorting = SortOrder.Ascending;
                listView_ExportOptions.Sort();

                radioButton_Message.Checked = true;
                // Looks the item up by Name, which FillListViewWithSupportedDestinationTypes set
                // to the writer name. If no item is named PDF the lookup returns null, the
                // exception is logged, and the rest of Load is skipped, including the restore of
                // saved options.
                listView_ExportOptions.Items["PDF"].Focused = true;
                // Called directly with the list as sender, so the PDF link and the group boxes
                // match the focused item before saved options are applied.
                listView_ExportOptions_SelectedIndexChanged(listView_ExportOptions, null);
                // Saved options are restored after the defaults above, so they take precedence.
                // Setting radioButton_Message above has already fired its handler.
                SetPrev_options();
                if (ConfigurationManager.AppSettings["EnableExportMode"] != null)
                {
                    bool.TryParse(ConfigurationManager.AppSettings["EnableExportMode"], out p_ShowExportTypes);
                }
                // Hides the first body row, which holds the Message/Header radio buttons, by
                // giving it zero height. The form then shrinks by the height of the group box
                // around them, which is 38 pixels in the designer.
                if (!p_ShowExportTypes)
                {
                    tableLayoutPanel_Body.RowStyles[0].Height = 0;
                    this.Height -= groupBox_ExportOptions.Height;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "ExportOptions_Load", ex);
            }

        }

        /// <summary>
        /// Button_Cancel click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Set before closing so the caller can tell a cancel from an accepted dialog once
                // the form has closed.
                m_bCanceled = true;
                this.Close();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_Cancel_Click", ex);
            }
        }
        /// <summary>
        /// Button_OK Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void button_OK_Click(object sender, EventArgs e)
        {
            const string METHOD_NAME = "button_OK_Click";
            string strSelectedExportType = string.Empty;
            try
            {

                // With the tree shown, at least one folder must be in FolderExpDic. Each failed
                // check below shows an alert and returns before Close, so the dialog stays open.
                if (pnlTreeView.Visible && m_objFolderExpDic != null && m_objFolderExpDic.Count == 0)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                   MailExaminer.Classes.MessageClass.constants.UTIL_MSG_SELECT_ITEMS_TO_EXPORT, SysFramework.Tools.Choice.OK,
                   SysFramework.Tools.IconType.EM_ALERT);
                    return;
                }
                // MultiSelect is off in the designer, so SelectedItems[0] is the only chosen
                // format.
                if (listView_ExportOptions.SelectedItems.Count > 0)
                {
                    // Convert.ToString turns a null item text into an empty string, and the next
                    // check treats that as no format chosen.
                    strSelectedExportType = Convert.ToString(listView_ExportOptions.SelectedItems[0].Text);
                    if (string.IsNullOrEmpty(strSelectedExportType))
                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                  MailExaminer.Classes.MessageClass.constants.UTIL_MSG_SELECT_EXPORT_TYPE, SysFramework.Tools.Choice.OK,
                  SysFramework.Tools.IconType.EM_ALERT);
                        return;
                    }
                    else
                    {
                        // Print needs no destination folder; it asks for a printer instead. If
                        // GetPrinterList returns null, no dialog appears and the constructor
                        // defaults remain.
                        if (strSelectedExportType.ToLower() == "print".ToLower())
                        {
                            TORTEZA.MailExaminerCommon.Utility objutility = new TORTEZA.MailExaminerCommon.Utility();
                            List<string> lstPrinters = objutility.GetPrinterList();
                            if (lstPrinters != null)
                            {
                                PrintOptions objPrintOptions = new PrintOptions();
                                objPrintOptions.imageListPrinterOptions = m_CategoryIconsImageList;
                                objPrintOptions.AddPrinters(lstPrinters);
                                // Cancelling the printer dialog returns early, leaving this form
                                // open with nothing saved.
                                objPrintOptions.ShowDialog();
                                if (objPrintOptions.DialogResult == DialogResult.Cancel)
                                {
                                    return;
                                }
                                // The printer name and copy count are read only after the printer
                                // dialog was accepted.
                                this.PrinterName = objPrintOptions.GetSelectedPrinter();
                                this.NumberOfCopies = objPrintOptions.GetNumberOfCopy();
                            }
                        }
                    }
                }
                else
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                         MailExaminer.Classes.MessageClass.constants.UTIL_MSG_SELECT_EXPORT_TYPE, SysFramework.Tools.Choice.OK,
                         SysFramework.Tools.IconType.EM_ALERT);
                    return;
                }

                // Every format other than print needs a non-blank destination.
                if (strSelectedExportType.ToLower() != "print".ToLower() && string.IsNullOrEmpty(textBox_Dest.Text.Trim()))
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                       MailExaminer.Classes.MessageClass.constants.UTIL_MSG_SELECT_DESTINATION, SysFramework.Tools.Choice.OK,
                       SysFramework.Tools.IconType.EM_ALERT);
                    return;
                }

                if (strSelectedExportType.ToLower() != "print".ToLower() && !string.IsNullOrEmpty(textBox_Dest.Text.Trim()))
                {
                    // Rejects a folder that does not exist, and any text that starts with a
                    // backslash or contains a doubled backslash or a doubled forward slash, so a
                    // path such as \\server\share fails here. Directory.Exists checks the trimmed
                    // text, while the other tests check the text as typed.
                    if (!Directory.Exists(textBox_Dest.Text.Trim()) || this.textBox_Dest.Text.StartsWith(@"\") || this.textBox_Dest.Text.Contains(@"\\") || this.textBox_Dest.Text.Contains("//"))

                    {
                        SysFramework.Tools.SysUtil.ShowAlert(MailExaminer.Classes.MessageClass.str_CompanyName, MailExaminer.Classes.MessageClass.str_ProductName,
                           MailExaminer.Classes.MessageClass.constants.UTIL_MSG_SELECT_DESTINATION_NOT_EXIST, SysFramework.Tools.Choice.OK,
                           SysFramework.Tools.IconType.EM_ALERT);
                        return;
                    }
                }
                // Set all the user selections to the member variables.
                m_strDestPath = textBox_Dest.Text;

                // The print comparisons above used the untrimmed text. The stored type is trimmed.
                strSelectedExportType = strSelectedExportType.Trim();
                m_strSelectedExportType = strSelectedExportType;
                m_strNamingConvention = this.comboBox_NamingConvention.Text;
                // Only the two radio buttons decide the mode: Header when it is checked, Message
                // otherwise.
                if (radioButton_Header.Checked)
                {
                    m_ExportOptionSelected = ExportOption.Header;
                }
                else
                {
                    m_ExportOptionSelected = ExportOption.Message;
                }
                // Saved before closing. SavePrivOptions reads SelectedItems[0], and the checks
                // above guarantee that item exists.
                SavePrivOptions();
                // Close does not end this handler, so the PDF block below still runs afterwards.
                Close();
                // Compares exactly, so the item text must read PDF in that case. The PDF options
                // object is built with the business logic, Serialise_DeserialiseObj is called with
                // false, and its PDFPageInfo then replaces any settings chosen through the link.
                if (strSelectedExportType.Trim().Equals("PDF"))
                {
                    ExportPDFOption objExportPDFOption = new ExportPDFOption(m_objBusinessLogic);
                    objExportPDFOption.Serialise_DeserialiseObj(false);
                    m_objpdfPageDetails = objExportPDFOption.PDFPageInfo;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }
        /// <summary>
        /// Serialize Control properties to file
        /// </summary>
        private void SavePrivOptions()
        {
            // Writes the current control states as an ExportPrevOption through
            // DataContractSerializer. SetPrev_options reads the same file at the next Load.
            ExportPrevOption obj_exp_opt = null;
            DataContractSerializer bin = null;
            Stream s = null;
            try
            {
                obj_exp_opt = new ExportPrevOption();
                bin = new DataContractSerializer(typeof(ExportPrevOption));
                obj_exp_opt.checkBox_CreatePrinoVex = checkBox_CreatePrinoVex.Checked;
                obj_exp_opt.checkBox_ExcludeDup = checkBox_ExcludeDup.Checked;
                obj_exp_opt.checkBox_MaintainFolderHierarchy = checkBox_MaintainFolderHierarchy.Checked;
                obj_exp_opt.checkBox_MergeFiles = checkBox_MergeFiles.Checked;
                obj_exp_opt.radioButton_Message = radioButton_Message.Checked;
                obj_exp_opt.radioButton_Header = radioButton_Header.Checked;
                obj_exp_opt.comboBox_NamingConvention_selected_index = comboBox_NamingConvention.SelectedIndex;
                // This is an index into the sorted list and is restored by position. It points
                // back to the same format only while the format list stays unchanged.
                obj_exp_opt.listView_ExportOptions_selected_index = listView_ExportOptions.SelectedItems[0].Index;
                obj_exp_opt.textBox_Dest = textBox_Dest.Text;
                // Group box enabled states are stored as well. SetPrev_options applies them after
                // the format handler has run, so they override it.
                obj_exp_opt.groupBox_NamingConventionEnabled = groupBox_NamingConvention.Enabled;
                obj_exp_opt.groupBox_Destination = groupBox_Destination.Enabled;
                // FileMode.Create replaces any earlier file at the application folder path taken
                // from MessageClass.
                s = File.Open(MailExaminer.Classes.MessageClass.str_AppDestPathWithoutCase + "\\" + MailExaminer.Classes.MessageClass.Export_option_File_name, FileMode.Create);
                bin.WriteObject(s, obj_exp_opt);

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SavePrivOptions", ex);
            }
            // Runs after the catch, so the file is closed both on success and after a logged
            // failure.
            if (s != null) s.Close();
            s = null;
            bin = null;
            obj_exp_opt = null;
        }
        /// <summary>
        /// Button_Browse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button_Browse_Click(object sender, EventArgs e)
        {
            try
            {

                // The folder dialog runs on its own thread set to STA, which shell dialogs
                // require. The click handler returns at once without waiting for the dialog.
                Thread tWorkerThread = null;
                tWorkerThread = new Thread(new ThreadStart(browseThreadCall));
                tWorkerThread.SetApartmentState(ApartmentState.STA);
                tWorkerThread.Start();
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "button_Browse_Click", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread started by Browse. Every control update therefore goes through
        /// SetControlValue and SetControlFocus, which invoke back onto the UI thread.
        /// </summary>
        private void browseThreadCall()
        {
            try
            {
                FolderBrowserDialog objFolderBrowserDialog = new FolderBrowserDialog();
                DialogResult result = objFolderBrowserDialog.ShowDialog();
                if (result == DialogResult.Cancel)
                {
                    return;
                }
                // A browsed path is stored here before OK is pressed. OK copies the text box
                // again, so text typed afterwards takes precedence over a browsed folder.
                m_strDestPath = objFolderBrowserDialog.SelectedPath;

                // Also written to the shared MessageClass.str_ExportDestPath, even before OK is
                // pressed.
                MailExaminer.Classes.MessageClass.str_ExportDestPath = m_strDestPath;


                // An empty selection leaves the text box and the focus untouched.
                if (!string.IsNullOrEmpty(m_strDestPath))
                {
                    SetControlValue(this.textBox_Dest, m_strDestPath);
                    SetControlFocus(this.listView_ExportOptions);
                }

            }
            catch (Exception Exp)
            {
                m_objLogFile.LogError(CLASS_NAME, "browseThreadCall", Exp);
            }
        }

        /// <summary>
        /// CheckBox Checked Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_MergeFiles_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Only this handler writes m_bMergeExportedFiles. Code elsewhere that clears the
                // box reaches here through the event.
                if (checkBox_MergeFiles.Checked)
                {
                    m_bMergeExportedFiles = true;
                }
                else
                {
                    m_bMergeExportedFiles = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkBox_MergeFiles_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// CheckBox Checked Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_MaintainFolderHierarchy_CheckedChanged(object sender, EventArgs e)
        {
            try
            {

                // Merging stays available only through the top folder option. Turning the
                // hierarchy off clears and disables merging unless the top folder box is checked.
                if (checkBox_MaintainFolderHierarchy.Checked)
                {
                    m_bMaintainFolderHirarchy = true;
                }
                else
                {
                    if (!checkBox_CreatePrinoVex.Checked)
                    {
                        // Clearing Checked raises checkBox_MergeFiles_CheckedChanged, which resets
                        // m_bMergeExportedFiles to false.
                        checkBox_MergeFiles.Checked = false;
                        checkBox_MergeFiles.Enabled = false;
                    }
                    m_bMaintainFolderHirarchy = false;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkBox_MaintainFolderHierarchy_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// CheckBox Checked Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_CreatePrinoVex_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Merge exported files is usable only while this box is checked. Unchecking clears
                // the merge box first, and its handler then resets the merge flag.
                if (checkBox_CreatePrinoVex.Checked)
                {
                    checkBox_MergeFiles.Enabled = true;

                    m_bCreatePrinoVexFolder = true;
                }
                else
                {
                    checkBox_MergeFiles.Checked = false;
                    checkBox_MergeFiles.Enabled = false;

                    m_bCreatePrinoVexFolder = false;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "checkBox_CreatePrinoVex_CheckedChanged", ex);
            }
        }


        private void ckBoxExcludeDup_CheckedChanged(object sender, EventArgs e)
        {
            string METHOD_NAME = "btnAddFile_Click";
            try
            {
                // Mirrors the box into m_bExcludeDuplicates, which the ExcludeDuplicates property
                // exposes.
                if (checkBox_ExcludeDup.Checked)
                {
                    m_bExcludeDuplicates = true;
                }
                else
                {
                    m_bExcludeDuplicates = false;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        private void lnklblpdfSettings_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string METHOD_NAME = "lnklblpdfSettings_LinkClicked";
            ExportPDFOption objPDFOption = null;
            try
            {

                // The settings dialog is shown modally. Its settings are kept only when
                // PDFPageInfo is non-null, so a null result keeps the previous value.
                objPDFOption = new ExportPDFOption(m_objBusinessLogic);
                objPDFOption.ShowDialog();
                if (objPDFOption.PDFPageInfo != null)
                {
                    m_objpdfPageDetails = objPDFOption.PDFPageInfo;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        private void comboBox_NamingConvention_KeyDown(object sender, KeyEventArgs e)
        {
            // Every key is marked as suppressed, so keyboard input does not change the naming
            // convention.
            e.SuppressKeyPress = true;

        }

        private void listView_ExportOptions_SelectedIndexChanged(object sender, EventArgs e)
        {
            string METHOD_NAME = "listView_ExportOptions_SelectedIndexChanged";
            try
            {
                // The note label is hidden on every change of format.
                lblMessage.Visible = false;
                // The cast yields null for a null sender, and then nothing further happens.
                ListView lstView = (ListView)sender;
                if (lstView != null)
                {
                    // Works from the focused item rather than the selection. Load and
                    // SetPrev_options both set Focused before this handler runs.
                    if (lstView.FocusedItem != null)
                    {
                        #region ExportPDFSettings
                        // Names are compared upper-cased, so pdf, Pdf and PDF all show the PDF
                        // settings link.
                        if (lstView.FocusedItem.Name.ToUpper().Equals("PDF"))
                        {
                            lnklblpdfSettings.Visible = true;
                        }
                        else
                        {
                            lnklblpdfSettings.Visible = false;
                        }
                        #endregion ExportPDFSetting

                        #region Hyper Link
                        // MSG and EML set the note text. Other formats leave the text as it was.
                        switch (lstView.FocusedItem.Name.ToUpper())
                        {
                            case "MSG":
                            case "EML":
                                lblMessage.Text = "Support for all mail type file(s).";
                                break;
                            default:
                                break;
                        }
                        #endregion

                        #region GroupBoxEnableOrDisable
                        // Order matters. PST must match exactly, while CSV, CONCORDANCE and PRINT
                        // may appear anywhere in the name and are tested in that order. A name
                        // containing both CSV and PRINT therefore gets the CSV settings.
                        if (lstView.FocusedItem.Name.ToUpper() == "PST")
                        {
                            // PST: options, destination and hierarchy are on; the naming
                            // convention is off.
                            ExportOptionsUsability pstExportOptionsUsability = new ExportOptionsUsability();
                            pstExportOptionsUsability.EnableExportTypesGroupBox = true;
                            pstExportOptionsUsability.EnableOptionsGroupBox = true;
                            pstExportOptionsUsability.EnableNamingConventionGroupBox = false;
                            pstExportOptionsUsability.EnableGroupBoxDestination = true;
                            pstExportOptionsUsability.EnableMaintainFolderFierarchy = true;

                            EnableOrDisableGroupBoxes(pstExportOptionsUsability);
                        }
                        else if (lstView.FocusedItem.Name.ToUpper().Contains("CSV"))
                        {
                            // CSV: only the destination and, through the customize path, the
                            // exclude-duplicates box are enabled. The naming group and the other
                            // option boxes stay off.
                            ExportOptionsUsability csvExportOptionsUsability = new ExportOptionsUsability();
                            csvExportOptionsUsability.EnableGroupBoxDestination = true;
                            csvExportOptionsUsability.ApplyCustomizeOption = true;
                            csvExportOptionsUsability.customizeOption = new ExportCustomizeEnableGroupBoxOption();
                            csvExportOptionsUsability.customizeOption.EnableExcludeDuplicate = true;

                            EnableOrDisableGroupBoxes(csvExportOptionsUsability);
                        }
                        else if (lstView.FocusedItem.Name.ToUpper().Contains("CONCORDANCE"))
                        {
                            // Concordance: same as PST, except the hierarchy box stays disabled
                            // because EnableMaintainFolderFierarchy is left false.
                            ExportOptionsUsability concordanceExportOptionsUsability = new ExportOptionsUsability();
                            concordanceExportOptionsUsability.EnableExportTypesGroupBox = true;
                            concordanceExportOptionsUsability.EnableOptionsGroupBox = true;
                            concordanceExportOptionsUsability.EnableNamingConventionGroupBox = false;
                            concordanceExportOptionsUsability.EnableGroupBoxDestination = true;

                            EnableOrDisableGroupBoxes(concordanceExportOptionsUsability);
                        }
                        else if (lstView.FocusedItem.Name.ToUpper().Contains("PRINT"))
                        {
                            // Print: a fresh usability object leaves every flag false, which
                            // disables the options, naming and destination groups.
                            ExportOptionsUsability printxportOptionsUsability = new ExportOptionsUsability();
                            EnableOrDisableGroupBoxes(printxportOptionsUsability);
                        }
                        else
                        {
                            // Every other format enables all groups, including the hierarchy box.
                            ExportOptionsUsability otherExportOptionsUsability = new ExportOptionsUsability();
                            otherExportOptionsUsability.EnableExportTypesGroupBox = true;
                            otherExportOptionsUsability.EnableOptionsGroupBox = true;
                            otherExportOptionsUsability.EnableNamingConventionGroupBox = true;
                            otherExportOptionsUsability.EnableGroupBoxDestination = true;
                            otherExportOptionsUsability.EnableMaintainFolderFierarchy = true;

                            EnableOrDisableGroupBoxes(otherExportOptionsUsability);
                        }
                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }


        }

        #endregion Controls' events

        #region Methods


        ///<summary>
        /// Method to Initialise and display the form.
        ///</summary>
        private void Init(bool p_ShowTreeView)
        {
            const string METHOD_NAME = "Init";

            try
            {
                // Comes first because every later step touches the designer controls.
                InitializeComponent();

                RegisterControlEvents(this.Controls);

                initLocalizationStrings();

                // The dictionary exists only when the tree is visible. Otherwise the tree column
                // is collapsed to zero width and the form is narrowed to the body panel's width.
                if (p_ShowTreeView)
                {
                    pnlTreeView.Visible = true;
                    m_objFolderExpDic = new Dictionary<string, MailXaminerCommonUtility.ExportValue>();
                }
                else
                {
                    pnlTreeView.Visible = false;

                    this.Width = tableLayoutPanel_Body.Width;

                    tableLayout_Main.ColumnStyles[1].SizeType = SizeType.Absolute;
                    tableLayout_Main.ColumnStyles[1].Width = 0;
                }


                // SetFont receives the common font and the form's controls. The header label and
                // both buttons then get a bold copy. A null common font makes the bold Font
                // constructor throw; the error is logged and the lists below are not filled.
                m_objBusinessLogic.SetFont(this.f_objCommonFont, this.Controls);
                Font oFont = new Font(this.f_objCommonFont, FontStyle.Bold);
                label_Header.Font = oFont;
                button_OK.Font = oFont;
                button_Cancel.Font = oFont;
                // The format list must be filled before Load runs, because Load sorts it and looks
                // up the PDF item.
                FillListViewWithSupportedDestinationTypes(m_objBusinessLogic.GetDestinationTypes());
                FillNamingConventions(m_objBusinessLogic.GetNamingConventions());

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// Restores the state that SavePrivOptions wrote, if the file exists. A missing file leaves
        /// the defaults set by Init and Load.
        /// </summary>
        private void SetPrev_options()
        {
            FileStream s = null;
            DataContractSerializer bin = null;
            ExportPrevOption obj_exp_opt = null;
            try
            {

                if (System.IO.File.Exists(MailExaminer.Classes.MessageClass.str_AppDestPathWithoutCase + "\\" + MailExaminer.Classes.MessageClass.Export_option_File_name))
                {
                    bin = new DataContractSerializer(typeof(ExportPrevOption));
                    s = new FileStream(MailExaminer.Classes.MessageClass.str_AppDestPathWithoutCase + "\\" + MailExaminer.Classes.MessageClass.Export_option_File_name, FileMode.Open);
                    // A file that does not deserialize as ExportPrevOption throws here. The
                    // exception is logged and no control is changed.
                    obj_exp_opt = (ExportPrevOption)bin.ReadObject(s);


                    // Setting Checked raises each box's CheckedChanged handler, so the m_b flags
                    // and the merge box's enabled state follow the restored values.
                    this.checkBox_CreatePrinoVex.Checked = obj_exp_opt.checkBox_CreatePrinoVex;
                    checkBox_ExcludeDup.Checked = obj_exp_opt.checkBox_ExcludeDup;
                    checkBox_MaintainFolderHierarchy.Checked = obj_exp_opt.checkBox_MaintainFolderHierarchy;
                    checkBox_MergeFiles.Checked = obj_exp_opt.checkBox_MergeFiles;
                    radioButton_Message.Checked = obj_exp_opt.radioButton_Message;
                    radioButton_Header.Checked = obj_exp_opt.radioButton_Header;
                    // An index beyond the combo box items throws. The error is logged and every
                    // later restore step is skipped.
                    comboBox_NamingConvention.SelectedIndex = obj_exp_opt.comboBox_NamingConvention_selected_index;
                    textBox_Dest.Text = obj_exp_opt.textBox_Dest;
                    // The saved index addresses the sorted list. Setting Selected raises
                    // SelectedIndexChanged, which applies that format's group box states.
                    listView_ExportOptions.Items[obj_exp_opt.listView_ExportOptions_selected_index].Checked = true;
                    listView_ExportOptions.Items[obj_exp_opt.listView_ExportOptions_selected_index].Focused = true;
                    listView_ExportOptions.Items[obj_exp_opt.listView_ExportOptions_selected_index].Selected = true;
                    listView_ExportOptions_SelectedIndexChanged(null, null);
                    // Applied last so the saved enabled states override what the format handler
                    // set.
                    groupBox_NamingConvention.Enabled = obj_exp_opt.groupBox_NamingConventionEnabled;
                    groupBox_Destination.Enabled = obj_exp_opt.groupBox_Destination;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetPrev_options", ex);
            }
            if (s != null) s.Close();
            s = null;
            bin = null;
            obj_exp_opt = null;
        }
        /// <summary>
        /// Sets data for the form controls.
        /// </summary>
        private void initLocalizationStrings()
        {
            const string METHOD_NAME = "initLocalizationStrings";

            try
            {
                if (m_objLocalLibrary == null)
                {
                    return;
                }

                // Each caption is looked up by key in the language held in
                // MessageClass.str_SelectedLanguage.
                groupBox_ExportTypes.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_GROUPBOX_EXPORTTYPE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                groupBox_Destination.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_GROUPBOX_DESTINATION", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                groupBox_NamingConvention.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_GROUPBOX_NAMINGCONVENTION", MailExaminer.Classes.MessageClass.str_SelectedLanguage);

                checkBox_MaintainFolderHierarchy.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CHECKBOX_FOLDERHIERARCHY", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                checkBox_CreatePrinoVex.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CHECKBOX_TOPFOLDER", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                checkBox_MergeFiles.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CHECKBOX_MERGEFILES", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                checkBox_ExcludeDup.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CHECKBOX_EXCLUDEDUP", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lnklblpdfSettings.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CHECKBOX_PDFSETTING", MailExaminer.Classes.MessageClass.str_SelectedLanguage);

                label_Header.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_CAPTION_FORMHEADER", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                label_CreateTopFolder.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_LABEL_TOPFOLDER", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                label_MaintainHierarchy.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_LABEL_MAINTAINHIERARCHY", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                label_MergeDesc.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_LABEL_MERGE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                lblSelectExpOption.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_LABEL_EXPORTMODE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                button_OK.Text = m_objLocalLibrary.GetString("COMMON_ACTION_OK", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                button_Cancel.Text = m_objLocalLibrary.GetString("COMMON_ACTION_CANCEL", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                radioButton_Header.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_RDOBTN_HEADER", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
                radioButton_Message.Text = m_objLocalLibrary.GetString("EXPORTOPTIONS_RDOBTN_MESSAGE", MailExaminer.Classes.MessageClass.str_SelectedLanguage);
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// Fill supported dest types
        /// </summary>
        /// <param name="p_objDestTypes"></param>
        private void FillListViewWithSupportedDestinationTypes(System.Collections.ArrayList p_objDestTypes)
        {
            try
            {
                // Icons are fetched first because each item's ImageIndex refers to this list.
                m_CategoryIconsImageList = m_objBusinessLogic.GetCategoryIconsImageList();
                listView_ExportOptions.View = View.Details;
               
                listView_ExportOptions.SmallImageList = m_CategoryIconsImageList;
                // The single column spans the full width of the list.
                listView_ExportOptions.Columns[0].Width = listView_ExportOptions.Width;
                // A null or empty list adds nothing and leaves no item selected.
                if (p_objDestTypes != null && p_objDestTypes.Count > 0)
                {
                    for (int iCounter = 0; iCounter < p_objDestTypes.Count; iCounter++)
                    {

                        // Each entry is guarded on its own. An entry that is not a WriterDetails
                        // is logged and skipped without stopping the loop.
                        try
                        {
                            if (p_objDestTypes[iCounter] != null)
                            {
                                MailExaminerManager.MailExaminerManager.WriterDetails p_objWriterdetails = (MailExaminerManager.MailExaminerManager.WriterDetails)p_objDestTypes[iCounter];
                                if (p_objWriterdetails != null)
                                {
                                    if (!string.IsNullOrEmpty(p_objWriterdetails.Name))
                                    {
                                        // Text and Name both hold the writer name, so items can be
                                        // found by name, as Load does with "PDF".
                                        ListViewItem path = new ListViewItem();
                                        path.Text = p_objWriterdetails.Name;
                                        path.Name = p_objWriterdetails.Name;
                                        path.ImageIndex = m_objBusinessLogic.GetCategoryIconImageIndex(p_objWriterdetails.Name);
                                        listView_ExportOptions.Items.Add(path);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, "FillListViewWithSupporteDestinationTypes", "for", ex);
                        }
                    }
                    listView_ExportOptions.Select();
                    // Keeps the highlight visible when focus moves to another control.
                    listView_ExportOptions.HideSelection = false;
                    // Selects the third entry in the order returned by GetDestinationTypes, before
                    // Load sorts the list. With fewer than three entries the indexer throws and
                    // the outer catch logs it.
                    listView_ExportOptions.Items[2].Selected = true;
                }

            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillListViewWithSupporteDestinationTypes", ex);
            }
        }

        /// <summary>
        /// Fill NamingConvention
        /// </summary>
        /// <param name="p_arrLstNamingConventions"></param>
        private void FillNamingConventions(ArrayList p_arrLstNamingConventions)
        {
            try
            {
                // A null list throws in the foreach and an empty one throws at index 0. Either is
                // logged and leaves the combo box without a default.
                foreach (string s in p_arrLstNamingConventions)
                {
                    comboBox_NamingConvention.Items.Add(s);
                }

                // The combo box is a DropDownList, so setting Text selects the matching item, here
                // the first convention.
                comboBox_NamingConvention.Text = (string)p_arrLstNamingConventions[0];
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "FillNamingConventions", ex);
            }
        }

        /// <summary>
        /// RadioButton_Checked Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void radioButton_Message_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Message mode enables the export type, naming and options groups. The destination
                // and hierarchy flags stay false, so those controls are disabled until a format
                // selection enables them again.
                if (radioButton_Message.Checked)
                {
                    ExportOptionsUsability messageExportOptionsUsability = new ExportOptionsUsability();
                    messageExportOptionsUsability.EnableExportTypesGroupBox = true;
                    messageExportOptionsUsability.EnableNamingConventionGroupBox = true;
                    messageExportOptionsUsability.EnableOptionsGroupBox = true;

                    EnableOrDisableGroupBoxes(messageExportOptionsUsability);
                }
                else
                {
                    // Switching modes fires both radio handlers: the one for the cleared button
                    // and the one for the newly checked button. Both send the same flags, so the
                    // outcome does not depend on which runs first.
                    ExportOptionsUsability messageExportOptionsUsability = new ExportOptionsUsability();
                    EnableOrDisableGroupBoxes(messageExportOptionsUsability);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "radioButton_Message_CheckedChanged", ex);
            }
        }

        /// <summary>
        /// EnableOrDisableGroupBoxes
        /// </summary>
        /// <param name="optionsUsability"></param>
        private void EnableOrDisableGroupBoxes(ExportOptionsUsability optionsUsability)
        {
            try
            {
                // Control properties must be set on the UI thread, so a call from another thread
                // is routed through Invoke.
                if (this.InvokeRequired)
                {
                    this.Invoke(new EnableOrDisableControl(EnableOrDisableGroupBoxes), this.Enabled);
                }
                else
                {
                    // Set here, then overridden by the radio-button check at the end of this
                    // branch.
                    groupBox_ExportTypes.Enabled = optionsUsability.EnableExportTypesGroupBox;

                    groupBox_Options.Enabled = optionsUsability.EnableOptionsGroupBox;
                    // The customize path runs only when the options group itself is off and a
                    // customize object was given. It re-enables the group and sets each box
                    // individually.
                    if (!optionsUsability.EnableOptionsGroupBox && optionsUsability.ApplyCustomizeOption && optionsUsability.customizeOption != null)
                    {
                        groupBox_Options.Enabled = true;
                        checkBox_ExcludeDup.Enabled = optionsUsability.customizeOption.EnableExcludeDuplicate;
                        checkBox_MergeFiles.Enabled = optionsUsability.customizeOption.MergeExportedFile;
                        checkBox_CreatePrinoVex.Enabled = optionsUsability.customizeOption.CreateTopFolder;
                        checkBox_MaintainFolderHierarchy.Enabled = optionsUsability.customizeOption.MaintainFolderHierarchy;
                    }
                    else if (optionsUsability.EnableOptionsGroupBox)
                    {
                        // With the whole group enabled, merging still follows the top folder box,
                        // the same rule that checkBox_CreatePrinoVex_CheckedChanged keeps.
                        checkBox_ExcludeDup.Enabled = true;
                        checkBox_CreatePrinoVex.Enabled = true;
                        checkBox_MergeFiles.Enabled = checkBox_CreatePrinoVex.Checked;
                    }
                    groupBox_NamingConvention.Enabled = optionsUsability.EnableNamingConventionGroupBox;
                    groupBox_Destination.Enabled = optionsUsability.EnableGroupBoxDestination;
                    // Runs after the customize path, so the hierarchy box always ends up with
                    // EnableMaintainFolderFierarchy.
                    checkBox_MaintainFolderHierarchy.Enabled = optionsUsability.EnableMaintainFolderFierarchy;
                    // The export type list ends up enabled in Message mode. In Header mode it
                    // follows the form's own Enabled state.
                    if (radioButton_Header.Checked)
                    {
                        groupBox_ExportTypes.Enabled = Enabled;
                    }
                    else
                    {
                        groupBox_ExportTypes.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "EnableOrDisableGroupBoxes", ex);
            }
        }
        /// <summary>
        /// RadioButton_Checked Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <remarks></remarks>
        private void radioButton_Header_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (radioButton_Header.Checked)
                {
                    ExportOptionsUsability headerExportOptionsUsability = new ExportOptionsUsability();
                    EnableOrDisableGroupBoxes(headerExportOptionsUsability);
                }
                else
                {
                    ExportOptionsUsability headerExportOptionsUsability = new ExportOptionsUsability();
                    headerExportOptionsUsability.EnableExportTypesGroupBox = true;
                    headerExportOptionsUsability.EnableNamingConventionGroupBox = true;
                    headerExportOptionsUsability.EnableOptionsGroupBox = true;
                    EnableOrDisableGroupBoxes(headerExportOptionsUsability);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "radioButton_Header_CheckedChanged", ex);
            }
        }

        #region TreeView Functions

        /// <summary>
        /// Raised both for user clicks and for Checked set from code, including the child loop
        /// below. Checking a node therefore walks its whole loaded subtree.
        /// </summary>
        private void systreeFolders_AfterCheck(object sender, TreeViewEventArgs e)
        {
            try
            {
                // When the business logic reports a dummy folder whose tag holds a Folder, the
                // mailbox's folders are read from the database and sent to FolderExpDic with the
                // node's check state. No nodes are added to the tree on this path.
                if (m_objBusinessLogic.CheckNodeForDummyFolder(e.Node))
                {
                    var obj = e.Node.Tag;
                    if (obj != null)
                    {
                        // Tags must be a TagValue wrapping NodeDetails, the shape GetTreeNode
                        // builds. Any other tag type throws and is logged.
                        MailExaminer.Classes.BusinessLogic.TagValue TagValue = (MailExaminer.Classes.BusinessLogic.TagValue)obj;
                        MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)TagValue.Tag;
                        if (objNodeDetails.Tag.GetType() == typeof(SysMessageTypeLib.Folder))
                        {
                            string p_strMailBoxUniqId = ((SysMessageTypeLib.Folder)objNodeDetails.Tag).m_objFolderID.m_objMailboxId.GetUniqueID();
                            string p_srcFileMD5 = objNodeDetails.FileMD5;
                            // Uses the three-argument overload, so the folders reach FolderExpDic
                            // only.
                            GetAllFolders_DB_Export(p_strMailBoxUniqId, p_srcFileMD5, e.Node.Checked);
                        }
                    }
                }
                else
                {
                    if (e.Node.Checked)
                    {
                        // The current case's deleted-items node is recognised by its name: the
                        // case name plus "_Deleted".
                        if (e.Node.Name.Equals(MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted"))
                        {
                            m_IsDeletedNodeSelected = true;
                        }
                        // AddFolderInDictionary receives true here and false on uncheck, and it
                        // takes the dictionary by ref.
                        m_objBusinessLogic.AddFolderInDictionary(e.Node, true, ref m_objFolderExpDic);

                    }
                    else
                    {
                        if (e.Node.Name.Equals(MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted"))
                        {
                            m_IsDeletedNodeSelected = false;
                        }
                        m_objBusinessLogic.AddFolderInDictionary(e.Node, false, ref m_objFolderExpDic);
                    }
                    // Only children already in the tree are visited. An unexpanded mailbox holds
                    // just its Dummy-named child until BeforeExpand replaces it.
                    for (int i = 0; i < e.Node.Nodes.Count; i++)
                    {
                        e.Node.Nodes[i].Checked = e.Node.Checked;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "systreeFolders_AfterCheck", ex);
            }
        }

        /// <summary>
        /// Must be called after construction with the tree shown. Nodes are cloned into this tree,
        /// so the caller's own nodes are not moved or changed by checking or expanding here.
        /// </summary>
        internal void AssignTreeView(TreeNodeCollection p_objTreeColl, ImageList p_objImgList)
        {
            const string METHOD_NAME = "AssignTreeView";
            TreeNode objTreeNode = null;
            try
            {
                // Check boxes are switched on before any nodes are added.
                systreeFolders.CheckBoxes = true;
                systreeFolders.ImageList = p_objImgList;

                foreach (TreeNode objNode in p_objTreeColl)
                {
                    try
                    {
                        // Clone copies the node together with its children, and the Tag reference
                        // is shared with the source node.
                        objTreeNode = (TreeNode)objNode.Clone();
                        systreeFolders.Nodes.Add(objTreeNode);
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + " [For Loop]", ex);
                    }
                }

                // The current case's deleted-items node is removed from this copy after cloning.
                TreeNode objSrcNode = m_objBusinessLogic.FindTreeNodeByPath(systreeFolders, MailExaminer.Classes.MessageClass.str_CaseName + "_Deleted", true);
                if (objSrcNode != null)
                {
                    systreeFolders.Nodes.Remove(objSrcNode);
                }


            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
        }

        /// <summary>
        /// The tree uses OwnerDrawText, so this handler paints every node's text itself. A trailing
        /// count such as "(1,234)" in "Inbox (1,234)" is drawn in blue after the name.
        /// </summary>
        private void systreeFolders_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            bool p_wasDrawn = true;
            bool p_isCountDisplayed = false;
            // Matches text ending in whitespace followed by parentheses that hold digits and
            // commas. "Inbox (1,234)" matches; "Inbox" and "Inbox (abc)" do not.
            string p_strPattern = @"^.*\s+\((\d[,]*)+\)$";
            using (SolidBrush nodeDetailsTextColor = new SolidBrush(Color.Blue))
            {
                using (SolidBrush systreeFoldersFGColor = new SolidBrush(e.Node.TreeView.ForeColor))
                {
                    try
                    {
                        // A node at position 0,0 has not been laid out yet and is left undrawn.
                        if (e.Node.Bounds.X == 0 && e.Node.Bounds.Top == 0)
                        {
                            p_wasDrawn = false;
                        }
                        else if (e.Node.Tag != null)
                        {
                            // A tag that is itself a NodeDetails always shows its count. Otherwise
                            // the tag is treated as a TagValue and its NodeDetails decides through
                            // isCountShown. Any other tag type throws here, and the node is left
                            // unpainted after the error is logged.
                            if (e.Node.Tag.GetType().Equals(typeof(MailExaminer.Classes.BusinessLogic.NodeDetails)))
                                p_isCountDisplayed = true;
                            else if (((MailExaminer.Classes.BusinessLogic.TagValue)e.Node.Tag).Tag != null && ((MailExaminer.Classes.BusinessLogic.NodeDetails)((MailExaminer.Classes.BusinessLogic.TagValue)e.Node.Tag).Tag) != null)
                            {
                                p_isCountDisplayed = ((MailExaminer.Classes.BusinessLogic.NodeDetails)((MailExaminer.Classes.BusinessLogic.TagValue)e.Node.Tag).Tag).isCountShown;
                            }
                        }
                        if (p_wasDrawn)
                        {
                            if (Regex.IsMatch(e.Node.Text, p_strPattern, RegexOptions.Compiled) && p_isCountDisplayed != false)
                            {
                                // Splitting on single spaces turns "Sent Items (1,234)" into three
                                // parts. The last part, "(1,234)", is the count, and the first two
                                // are rejoined as "Sent Items".
                                string[] parts = e.Node.Text.Split(' ');
                                string attachmentCount = string.Empty;
                                string nodeName = String.Empty;
                                float nodeNameWidth = 0;
                                if (parts.Length > 1)
                                {
                                    attachmentCount = parts[parts.Length - 1];
                                    nodeName = string.Join(" ", parts, 0, parts.Length - 1);
                                    nodeNameWidth = e.Graphics.MeasureString(nodeName, e.Node.TreeView.Font).Width;
                                    try
                                    {
                                        e.Graphics.DrawString(nodeName, e.Node.TreeView.Font, systreeFoldersFGColor, e.Node.Bounds.X, e.Node.Bounds.Top);
                                        using (Font fontcopy = new Font(e.Node.TreeView.Font, FontStyle.Regular))
                                        {
                                            // The count starts where the measured name ends,
                                            // counting from the left edge of the event bounds.
                                            e.Graphics.DrawString(attachmentCount, fontcopy, nodeDetailsTextColor, e.Bounds.Left + nodeNameWidth, e.Node.Bounds.Top);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.LogError(CLASS_NAME, "trvFolder_DrawNode", ex);
                                    }
                                }
                            }
                            else
                                e.Graphics.DrawString(e.Node.Text, e.Node.TreeView.Font, systreeFoldersFGColor, e.Node.Bounds.X, e.Node.Bounds.Top);
                        }
                    }
                    catch (Exception ex)
                    {
                        m_objLogFile.LogError(CLASS_NAME, "trvFolder_DrawNode", ex);
                    }
                }
            }
        }

        /// <summary>
        /// A mailbox node starts with a child whose name contains "Dummy". The first expansion
        /// replaces that child with the mailbox's folders from the database; later expansions find
        /// real children and do nothing.
        /// </summary>
        private void systreeFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            const string METHOD_NAME = "systreeFolders_BeforeExpand";
            SysMessageTypeLib.Mailbox objSelectedMailBox = null;
            try
            {
                var obj = e.Node.Tag;
                if (obj != null)
                {
                    MailExaminer.Classes.BusinessLogic.TagValue TagValue = (MailExaminer.Classes.BusinessLogic.TagValue)obj;
                    MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = (MailExaminer.Classes.BusinessLogic.NodeDetails)TagValue.Tag;
                    if (objNodeDetails.Tag.GetType() == typeof(SysMessageTypeLib.Mailbox))
                    {
                        // A node with no children throws on Nodes[0]. The error is logged and the
                        // expansion still goes ahead.
                        if (e.Node.Nodes[0].Name.Contains("Dummy"))
                        {
                            // Clearing first removes the Dummy-named child so it is not left
                            // beside the loaded folders.
                            e.Node.Nodes.Clear();
                            objSelectedMailBox = (SysMessageTypeLib.Mailbox)objNodeDetails.Tag;
                            // Adds the folders to the tree. The p_AddToDic argument is used only
                            // when p_AddToTreeView is false.
                            GetAllFolders_DB_Export(objSelectedMailBox.m_objMailboxID.GetUniqueID(), objNodeDetails.FileMD5, true, false);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }

        }

        /// <summary>
        /// This function parses the tables into the data set based on the folder name and type 
        /// and adds to the treeview
        /// </summary>
        internal bool GetAllFolders_DB_Export(string p_strMailBoxUniqId, string p_srcFileMD5, bool p_AddToTreeView, bool p_AddToDic)
        {
            const string METHOD_NAME = "GetAllFolders_DB_Export";
            var funcDS = new DataSet();
            DataTable dataTableFilteredData = null;
            SysCNAPI.Filter[] p_objFilter = null;

            SysMessageTypeLib.Folder objFolder = null;
            bool blnResult = false;

            MailExaminer.Classes.FolderFoundEventParams objFolderFoundEventParams;
            int iItemCount = 0;
            try
            {
                // Requests only the rows of the current case's FolderDetails table, for
                // p_srcFileMD5, whose MailBoxUniqueId equals the given id.
                p_objFilter = new SysCNAPI.Filter[] { new SysCNAPI.Filter("MailBoxUniqueId", SysCNAPI.Operator.Equals, p_strMailBoxUniqId) };
                funcDS = m_objBusinessLogic.GetFilteredDS(p_srcFileMD5, MailExaminer.Classes.MessageClass.i_CurrentCaseID, SysCNAPI.TableType.FolderDetails, p_objFilter);
                if (funcDS != null && funcDS.Tables.Count > 0)
                {

                    dataTableFilteredData = funcDS.Tables[0];

                    TreeNode objSrcNode;
                    // The mailbox node is found by its unique id once, before the loop, and passed
                    // to addNodeToTreeView together with each folder's ids.
                    objSrcNode = m_objBusinessLogic.FindTreeNodeByPath(systreeFolders, p_strMailBoxUniqId, true);
                    TreeNode ChildTreeNode;
                    foreach (DataRow dr in dataTableFilteredData.Rows)
                    {
                        // Each row is guarded separately, so a bad row is logged and skipped.
                        try
                        {

                            objFolder = new SysMessageTypeLib.Folder();
                            objFolderFoundEventParams = new MailExaminer.Classes.FolderFoundEventParams();

                            objFolder.m_folderPath = Convert.ToString(dr["FolderPath"]);
                            // FolderType is parsed both as the enum and as an int for FolderID. A
                            // non-numeric value therefore fails at the int conversion and the row
                            // is dropped.
                            objFolder.m_FolderType = (SysMessageTypeLib.FolderType)Enum.Parse(typeof(SysMessageTypeLib.FolderType), Convert.ToString(dr["FolderType"]));
                            objFolder.m_parentFolderID = Convert.ToString(dr["ParentFolderID"]);
                            objFolder.m_strFolderName = Convert.ToString(dr["FolderName"]);
                            objFolder.m_strMailboxName = Convert.ToString(dr["MailboxName"]);

                            objFolder.m_objFolderID = new SysMessageTypeLib.FolderID();
                            objFolder.m_objFolderID.m_FolderType = Convert.ToInt32(dr["FolderType"]);
                            objFolder.m_objFolderID.m_strFolderID = Convert.ToString(dr["FolderId"]);
                            objFolder.m_objFolderID.m_objMailboxId = new SysMessageTypeLib.MailboxID();
                            objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = Convert.ToString(dr["MailBoxId"]);
                            objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(dr["ReaderId"]);

                            // A DBNull count converts to an empty string. TryParse then fails and
                            // sets iItemCount to 0, so the node shows no count.
                            if (dr["ItemCount"] != DBNull.Value || dr["ItemCount"] != null)
                            {
                                int.TryParse(Convert.ToString(dr["ItemCount"]), out iItemCount);
                            }

                            ChildTreeNode = GetTreeNode(objFolder, iItemCount, p_srcFileMD5);

                            if (p_AddToTreeView)
                            {
                                m_objBusinessLogic.addNodeToTreeView(systreeFolders, objSrcNode, objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID, objFolder.m_objFolderID.m_strFolderID, objFolder.m_parentFolderID,
                                    ChildTreeNode, MailExaminer.Classes.MessageClass.TreeViewType.Mails);
                                // New folders take the mailbox node's check state, so folders
                                // loaded under a checked mailbox start out checked.
                                ChildTreeNode.Checked = objSrcNode.Checked;
                            }
                            else
                            {
                                // When nothing is inserted into the tree, the node serves only to
                                // update FolderExpDic.
                                m_objBusinessLogic.AddFolderInDictionary(ChildTreeNode, p_AddToDic, ref m_objFolderExpDic);
                            }
                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", ex);
                        }
                    }
                    // Returns true whenever a data set with at least one table came back, even if
                    // every row failed.
                    blnResult = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return blnResult;
        }

        /// <summary>
        /// Uses the same row-to-folder mapping as the four-argument overload, but every folder goes
        /// only to FolderExpDic, with p_AddToDic as the flag. systreeFolders_AfterCheck passes the
        /// node's check state here.
        /// </summary>
        internal bool GetAllFolders_DB_Export(string p_strMailBoxUniqId, string p_srcFileMD5, bool p_AddToDic)
        {
            const string METHOD_NAME = "GetAllFolders_DB_Export";
            var funcDS = new DataSet();
            DataTable dataTableFilteredData = null;
            SysCNAPI.Filter[] p_objFilter = null;

            SysMessageTypeLib.Folder objFolder = null;
            bool blnResult = false;
            int iItemCount = 0;

            try
            {
                p_objFilter = new SysCNAPI.Filter[] { new SysCNAPI.Filter("MailBoxUniqueId", SysCNAPI.Operator.Equals, p_strMailBoxUniqId) };
                funcDS = m_objBusinessLogic.GetFilteredDS(p_srcFileMD5, MailExaminer.Classes.MessageClass.i_CurrentCaseID, SysCNAPI.TableType.FolderDetails, p_objFilter);
                if (funcDS != null && funcDS.Tables.Count > 0)
                {
                    dataTableFilteredData = funcDS.Tables[0];
                    TreeNode ChildTreeNode;
                    foreach (DataRow dr in dataTableFilteredData.Rows)
                    {
                        try
                        {
                            objFolder = new SysMessageTypeLib.Folder();

                            objFolder.m_folderPath = Convert.ToString(dr["FolderPath"]);
                            objFolder.m_FolderType = (SysMessageTypeLib.FolderType)Enum.Parse(typeof(SysMessageTypeLib.FolderType), Convert.ToString(dr["FolderType"]));
                            objFolder.m_parentFolderID = Convert.ToString(dr["ParentFolderID"]);
                            objFolder.m_strFolderName = Convert.ToString(dr["FolderName"]);
                            objFolder.m_strMailboxName = Convert.ToString(dr["MailboxName"]);


                            objFolder.m_objFolderID = new SysMessageTypeLib.FolderID();
                            objFolder.m_objFolderID.m_FolderType = Convert.ToInt32(dr["FolderType"]);
                            objFolder.m_objFolderID.m_strFolderID = Convert.ToString(dr["FolderId"]);
                            objFolder.m_objFolderID.m_objMailboxId = new SysMessageTypeLib.MailboxID();
                            objFolder.m_objFolderID.m_objMailboxId.m_strMailboxID = Convert.ToString(dr["MailBoxId"]);
                            objFolder.m_objFolderID.m_objMailboxId.m_strReaderID = Convert.ToString(dr["ReaderId"]);

                            if (dr["ItemCount"] != DBNull.Value || dr["ItemCount"] != null)
                            {
                                int.TryParse(Convert.ToString(dr["ItemCount"]), out iItemCount);
                            }

                            ChildTreeNode = GetTreeNode(objFolder, iItemCount, p_srcFileMD5);
                            m_objBusinessLogic.AddFolderInDictionary(ChildTreeNode, p_AddToDic, ref m_objFolderExpDic);

                        }
                        catch (Exception ex)
                        {
                            m_objLogFile.LogError(CLASS_NAME, METHOD_NAME + "[For Loop]", ex);
                        }
                    }
                    blnResult = true;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, METHOD_NAME, ex);
            }
            return blnResult;
        }


        /// <summary>
        /// Builds the node shape the rest of the form expects. Name is the folder's unique id, and
        /// Tag is a TagValue wrapping NodeDetails that carries the folder, the source MD5 and
        /// isCountShown.
        /// </summary>
        private TreeNode GetTreeNode(SysMessageTypeLib.Folder objFolder, int FolderItemCount, string FileMD5)
        {
            TreeNode tmpNode = null;
            try
            {

                MailExaminer.Classes.BusinessLogic.NodeDetails objNodeDetails = new MailExaminer.Classes.BusinessLogic.NodeDetails();
                objNodeDetails.FileMD5 = FileMD5;
                objNodeDetails.Tag = objFolder;
                tmpNode = new TreeNode();
                tmpNode.Name = objFolder.m_objFolderID.GetUniqueFolderID();
                // A zero count gives the bare folder name, which the DrawNode pattern does not
                // match, so no blue count is drawn. Any other count is appended after a space in
                // parentheses, formatted by GetNumberInFormat, which is the form DrawNode splits
                // off.
                if (FolderItemCount == 0)
                {
                    tmpNode.Text = objFolder.m_strFolderName;
                }
                else
                {
                    tmpNode.Text = objFolder.m_strFolderName + " (" + m_objBusinessLogic.GetNumberInFormat(Convert.ToInt64(FolderItemCount)) + ")";
                }
                objNodeDetails.isCountShown = true;
                objNodeDetails.isFolderScanned = true;
                int Imgindex = m_objBusinessLogic.GetImageIndex(objFolder, true);
                MailExaminer.Classes.BusinessLogic.TagValue TagValue = new MailExaminer.Classes.BusinessLogic.TagValue();
                TagValue.Tag = objNodeDetails;
                tmpNode.Tag = TagValue;
                tmpNode.ImageIndex = Imgindex;
                // The selected image index is the same fixed value for every folder, unlike
                // ImageIndex, which comes from GetImageIndex.
                tmpNode.SelectedImageIndex = 10;
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "GetTreeNode", ex);
            }
            // Returns null if building failed. Callers then fail on the node and log the row.
            return tmpNode;
        }
        #endregion
        #endregion
        private delegate void SetControlFocusDelegate(Control p_Control);
        /// <summary>
        /// Lets the browse thread focus a control. Off the UI thread it calls itself again through
        /// the control's Invoke. Only an exact System.Windows.Forms.ListView is handled, because
        /// the switch compares the full type name, so derived list views are ignored.
        /// </summary>
        private void SetControlFocus(Control p_Control)
        {
            try
            {
                if (p_Control != null)
                {
                    if (p_Control.InvokeRequired)
                    {
                        // Invoke blocks the calling thread until the UI thread has run the call.
                        p_Control.Invoke(new SetControlFocusDelegate(SetControlFocus), p_Control);
                    }
                    else
                    {
                        string strName = p_Control.GetType().FullName;
                        ListView lstView;
                        switch (strName)
                        {
                            case "System.Windows.Forms.ListView":
                                {
                                    lstView = (ListView)p_Control;
                                    lstView.Focus();
                                    break;
                                }

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.LogError(CLASS_NAME, "SetControlFocus", ex);
            }
        }

        private delegate void SetControlValueDelegate(Control p_control, object Value);
        /// <summary>
        /// Sets a control's value from another thread in the same way. Only a control whose exact
        /// type is System.Windows.Forms.TextBox receives the value, converted with
        /// Convert.ToString.
        /// </summary>
        private void SetControlValue(Control p_control, object Value)
        {
            try
            {
                if (p_control != null)
                {
                    if (p_control.InvokeRequired)
                    {
                        p_control.Invoke(new SetControlValueDelegate(SetControlValue), p_control, Value);
                    }
                    else
                    {
                        string strName = p_control.GetType().FullName;
                        TextBox txt;
                        switch (strName)
                        {
                            case "System.Windows.Forms.TextBox":
                                {
                                    txt = (TextBox)p_control;
                                    // A null value becomes an empty string through
                                    // Convert.ToString.
                                    txt.Text = Convert.ToString(Value);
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
    }
}

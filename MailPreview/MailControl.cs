/*
 * Displays one mail in a WinForms user control. The header fields (From, To, Cc, Bcc, Subject and
 * sent date) sit in a table, the body goes in a web browser or rich text box, and attachments
 * appear either as tool strip labels or in a combo box. The host fills the control through
 * AssignValues, AddValue, AddBody and AddAttachment, and may pass search tokens that
 * HighLightRichTextBox turns into coloured selections. When the user opens or double-clicks an
 * attachment, the control raises EventGetSelectedAttachmentData to get its bytes and writes them
 * to a file in the static preview folder. It then shows the AttachmentPreview dialog, closes any
 * Excel workbooks from that folder and deletes the file. The theme, preview and preview-control
 * settings are static, so every instance in the process shares them, and MailControl_Load reads
 * them to decide which attachment panel is shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SelectionIndex = Tarro.Windows.Forms.SelectionIndex;

namespace SelriVel.UI.MailPreview
{
    /// <summary>
    /// Most state is per instance, but the preview folder, the extension map and the three
    /// attachment settings are static fields, so a value set through any one control changes the
    /// behaviour of every MailControl in the process.
    /// </summary>
    public class MailControl : UserControl
    {
        #region Delegates

        /// <summary>
        /// Receives the attachment's identity and returns its bytes, or null when there are none.
        /// btnOpen_Click passes the combo item's text, while btnAttachment_Click passes the clicked
        /// label's Tag object.
        /// </summary>
        public delegate byte[] GetAttachmentData(object SelectedAttachmentTag);
        /// <summary>
        /// Matches OnLanguageChanged's signature so the method can re-invoke itself on the UI
        /// thread through Control.Invoke.
        /// </summary>
        internal delegate void delegate_LanguageChanged(string p_language);

        #endregion

        #region Enums

        public enum BodyType { NORMAL, HTML, RTF };
        public enum AttributeName { TO, FROM, CC, BCC, SUBJECT, SENT_DATE };
        public enum AttachmentUITheme { ListView, Classic };
        /// <summary>
        /// InternetExplorer is an alias with the same underlying value as WebBrowser, so the two
        /// compare equal wherever the mode is tested.
        /// </summary>
        public enum PreviewAttachmentInControl { WebBrowser, InternetExplorer = WebBrowser, ActivexControl };
        /// <summary>
        /// Yes has the same value as yes, so code that tests PreviewAttachment.yes also accepts
        /// Yes.
        /// </summary>
        public enum PreviewAttachment { yes, Yes = yes, no };

        #endregion

        #region Events

        /// <summary>
        /// Execute this event when user select attachment and call the relevent function of
        /// registered at the time of subscribtion of this event
        /// </summary>        
        public event GetAttachmentData EventGetSelectedAttachmentData;

        #endregion

        #region Public Declaration

        /// <summary>
        /// Passed as the class argument to every LogError call in this control.
        /// </summary>
        public const string CLASS_NAME = "MailControl";

        /// <summary>
        /// Set by btnAttachment_Click to the bytes of the last double-clicked attachment and handed
        /// to AttachmentPreview by ShowAttachmentPrevieww. btnOpen_Click does not set it, so the
        /// Open path passes whatever bytes were stored last, or null if none were.
        /// </summary>
        public byte[] m_Attachmentbyte;

        /// <summary>
        /// Static, so the two-argument constructor of the most recently built control replaces the
        /// map for all instances.
        /// </summary>
        public static ListDictionary m_objSupportedExtention = null;
        /// <summary>
        /// Static folder that both attachment handlers write into. KillExcelWorkBookInstances
        /// compares workbook folders against this exact string, so a trailing backslash or a
        /// difference in letter case stops a match.
        /// </summary>
        public static string m_strPreViewFolderPath = null;
        /// <summary>
        /// HighLightRichTextBox reads only the length of this array, to wrap colorCounter back to
        /// 0. The colours themselves come from each token.
        /// </summary>
        public Color[] colorHighlightSequence = new Color[] { Color.Yellow, Color.LightGreen, Color.Orange, Color.LightCyan };
        // Stores tag of selected mail to get attachment data when user selects attachment
        internal Object SelectedMailTag = null;
        public Panel pnlComboBoxAttachmentsList;
        public Button btnOpen;
        public ComboBox comboBox_Attachments;
        /// <summary>
        /// Shows NORMAL and RTF bodies. AddBody switches between it and webBrowser_Body by toggling
        /// Visible.
        /// </summary>
        private Tarro.Windows.Forms.RichTextBox richTextBoxBody;
        /// <summary>
        /// AddBody(FilePath) replaces this with a new MailBodyBrowser, so any reference captured
        /// earlier points to a disposed control afterwards.
        /// </summary>
        public WebBrowser webBrowser_Body;
        /// <summary>
        /// Holds the full header text that AddValue attaches to each field, since the single-line
        /// boxes may cut it off.
        /// </summary>
        private ToolTip ToolTipForMailDetails;        

        private System.Windows.Forms.TableLayoutPanel tblMain;
        private System.Windows.Forms.Panel pnlBodyContents;
        private TableLayoutPanel tableLayout_Header;
        private TableLayoutPanel tableLayoutPanelDateTime;
        private Label lblHeader_DateTime;
        private Label lblDateTimeColon;
        internal Label lblSentOn;
        private Tarro.Windows.Forms.RichTextBox richTextBoxFrom;
        internal Tarro.Windows.Forms.RichTextBox txtTo;
        internal Tarro.Windows.Forms.RichTextBox txtCC;
        internal Tarro.Windows.Forms.RichTextBox richTextBoxBCC;
        private Label lblHeader_Attachment;
        private Label lblHeader_Subject;
        private Label lblHeader_bcc;
        private Label lblHeader_CC;
        private Label lblHeader_To;
        private Label lblHeader_From;
        private Label lblSubjectColon;
        private Label lblBccColon;
        private Label lblCcColon;
        private Label lblToColon;
        private Label lblFromColon;
        private Label lblAttachmentColon;
        /// <summary>
        /// Hosts the designer's toolStripAttachmentsList plus at most one extra ToolStrip built by
        /// FillFlowLayoutWithAtttachmentsName.
        /// </summary>
        private FlowLayoutPanel flowLayout_AttachmentsList;
        /// <summary>
        /// Receives the labels from AddAttachment and is cleared by ResetMailControl.
        /// FillFlowLayoutWithAtttachmentsName never removes it.
        /// </summary>
        private ToolStrip toolStripAttachmentsList;
        private Panel pnlSubjectValue;
        /// <summary>
        /// Plain subject shown when AddValue gets no tokens. txtSubj, in the same panel, is shown
        /// instead when there are tokens to highlight.
        /// </summary>
        private RichTextBox richSubjectValue;
        private Tarro.Windows.Forms.RichTextBox txtSubj;
        #endregion

        #region Properties

        /// <summary>
        /// Static and stored in MessageClass, so the value is the same for every control in the
        /// process.
        /// </summary>
        public static string Image_NoPreviewAvailableFilePath
        {
            get { return MessageClass.str_Image_NoPreviewAvailableFilePath; }
            set { MessageClass.str_Image_NoPreviewAvailableFilePath = value; }
        }        

        /// <summary>
        /// Select theme for showing attachments list(ComboBox or ListView)
        /// </summary>
        [Category("AttachmentTheme")]
        [Description("Select theme for showing attachments list(ComboBox or ListView)")]
        public AttachmentUITheme AttachmentTheme
        {
            // An instance property backed by a static field. Setting it on one control changes the
            // theme for all of them. MailControl_Load reads it to pick the visible panel, and
            // AssignValues and AddAttachment read it later.
            get { return MailControl.m_attachmentTheme; }
            set { MailControl.m_attachmentTheme = value; }
        }

        /// <summary>
        /// Select yes if you want to show the preview of selected attachment
        /// </summary>
        [Description("Select yes if you want to show the preview of selected attachment")]
        [Category("ShowAttachmentPreview")]
        public PreviewAttachment ShowAttachmentPreview
        {
            // Also static and shared. It decides whether attachment labels get a double-click
            // handler and whether the combo theme shows the Open button.
            get { return MailControl.m_attachPreview; }
            set { MailControl.m_attachPreview = value; }
        }

        /// <summary>
        /// Show attachment preview in web brower or activex control
        /// </summary>
        [Category("ShowAttachmentPreviewInControl")]
        [Description("Specify whether you want to show attachment preview in webBrowser or activex control")]
        public PreviewAttachmentInControl ShowAttachmentPreviewInControl
        {
            // Shared by all instances. ShowAttachmentPrevieww passes it to each AttachmentPreview
            // dialog it creates.
            get { return MailControl.m_PreviewAttachmentInControl; }
            set { MailControl.m_PreviewAttachmentInControl = value; }
        }
        /// <summary>
        /// Defaults before any property is set: the browser preview, previews enabled, and the
        /// list-view attachment theme.
        /// </summary>
        public static PreviewAttachmentInControl m_PreviewAttachmentInControl = PreviewAttachmentInControl.WebBrowser;
        public static PreviewAttachment m_attachPreview = PreviewAttachment.yes;
        public static AttachmentUITheme m_attachmentTheme = AttachmentUITheme.ListView;        
        /// <summary>
        /// Only this flag is per instance. The labels, colon and box it hides are updated together
        /// in the setter.
        /// </summary>
        private bool m_visiblityOfBCC = true;
        public bool Visiblity_MailHeaderBCC 
        {
            get { return m_visiblityOfBCC; }
            set
            {
                try
                {
                    m_visiblityOfBCC = value;
                    // if value is false then make bcc field invisble
                    lblHeader_bcc.Visible = value;
                    lblBccColon.Visible = value;
                    this.richTextBoxBCC.Visible = value;
                    // Row 3 of tableLayout_Header is the Bcc row, since richTextBoxBCC,
                    // lblHeader_bcc and lblBccColon are all placed there.
                    if (!value)
                    {
                        //set the row height to 0 which contains Bcc display 
                        this.tableLayout_Header.RowStyles[3].Height = 0;
                        // Forces an immediate repaint of the header so the collapsed row
                        // disappears at once.
                        this.tableLayout_Header.Update();
                    }
                    else
                    {
                        //set the row height to visible which contains Bcc display
                        this.tableLayout_Header.RowStyles[3] = new RowStyle(SizeType.Percent);
                    }
                }
                catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "Visiblity_MailHeaderBCC", ex); }
            }
        }
        #endregion

        #region Constructer/Init Methods

        /// <summary>
        /// Constructer, standard C# constructor method
        /// </summary>
        public MailControl()
        {
            try
            {
                // Any exception from init is logged and swallowed, so construction always
                // completes, even if some controls were not set up.
                init();
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "constructor", ex); }
        }

        /// <summary>
        /// conscructor used for initiliaze the MailControl
        /// </summary>
        /// <param name="p_strPreviewFolderPath">path of folder where attachments are stored as file</param>
        /// <param name="p_SuppoertedExtentionPath">supported extention with full exe path which convert file into html pdf and image format</param>
        public MailControl(string p_strPreviewFolderPath, ListDictionary p_SuppoertedExtentionPath)
        {
            try
            {
                // init runs first. The two static assignments that follow replace the folder and
                // extension map for every existing instance.
                init();
                m_strPreViewFolderPath = p_strPreviewFolderPath;
                m_objSupportedExtention = p_SuppoertedExtentionPath;
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "constructor", ex); }
        }
        /// <summary>
        /// Must run InitializeComponent first, because every later step touches controls that it
        /// creates.
        /// </summary>
        private void init()
        {
            this.InitializeComponent();
            // The attachment panel scrolls vertically only; MailControl_Load also hides the
            // horizontal bar.
            this.flowLayout_AttachmentsList.HorizontalScroll.Enabled = false;
            toolStripAttachmentsList.Visible = true;
            // Assigns the MySR renderer to the designer's attachment strip.
            this.toolStripAttachmentsList.Renderer = new MySR();
            if (webBrowser_Body != null)
                webBrowser_Body.ScriptErrorsSuppressed = true;
            // Header text is loaded after the controls exist. The same routine runs again whenever
            // the language changes.
            initLocalizationStrings();
        }

        // Initialize the variables of localization from Resource Manager.
        private void initLocalizationStrings()
        {
            // Replaces the designer's English header captions with resource strings. The colon
            // labels and lblSentOn are not localized here.
            lblHeader_Attachment.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_ATTACHMENT");
            lblHeader_bcc.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_BCC");
            lblHeader_CC.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_CC");
            lblHeader_DateTime.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_DATETIME");
            lblHeader_From.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_FROM");
            lblHeader_Subject.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_SUBJECT");
            lblHeader_To.Text = MessageClass.m_resourceFetcher.GetString("MAILCONTROL_LBLHEADER_TO");
        }
        /// <summary>
        /// Safe to call from any thread. Off the UI thread it calls itself synchronously through
        /// Invoke, and that second call takes the else branch on the UI thread.
        /// </summary>
        public void OnLanguageChanged(string p_language)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    delegate_LanguageChanged _del = new delegate_LanguageChanged(OnLanguageChanged);
                    object[] args = new object[1];
                    args[0] = p_language;
                    this.Invoke(_del, args);
                }
                else
                {
                    // The selected language is stored before initLocalizationStrings re-reads
                    // every header caption.
                    ResourceMapper.SelectedLanguage = p_language;
                    initLocalizationStrings();                    
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "OnLanguageChanged", ex); }
        }
        #endregion

        /// <summary>
        /// Execute when user click open button 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpen_Click(object sender, EventArgs e)
        {
            // Declared outside the try so the finally block can close the stream if Write throws.
            FileStream fs = null;
            try
            {
                // Used by the combo-box theme. Without a selected item, the user gets a warning
                // and nothing is written.
                if (comboBox_Attachments.SelectedItem == null)
                {
                    SysFramework.Tools.SysUtil.ShowAlert(MessageClass.CompanyName, MessageClass.AppName, "Please select the attachment.", SysFramework.Tools.Choice.OK, SysFramework.Tools.IconType.Warning);
                    return;
                }
                // With no subscriber the click does nothing, because there is no way to get the
                // bytes.
                if (EventGetSelectedAttachmentData != null)
                {
                    // Passes the item text, not a Tag object. The subscriber gets the attachment
                    // name here but gets the label's Tag on the double-click path.
                    byte[] attachmentData = EventGetSelectedAttachmentData(comboBox_Attachments.SelectedItem.ToString());
                    // A null result ends the click silently, with no dialog.
                    if (attachmentData == null)
                        return;
                    string strDigiPreviewPath = m_strPreViewFolderPath;
                    if (!System.IO.Directory.Exists(strDigiPreviewPath))//checking if preview directory exists
                    {
                        System.IO.Directory.CreateDirectory(strDigiPreviewPath);//if not creating preview directory
                    }
                    try
                    {
                        // Copy data of selected attachment from byte array to File system
                        // Because Only file can be opened using related application
                        string ext = System.IO.Path.GetExtension(comboBox_Attachments.SelectedItem.ToString());
                        // Always uses the fixed name Attachment plus the original extension. For
                        // example, report.xlsx becomes the folder path plus \Attachment.xlsx.
                        // FileMode.Create truncates an existing file of that name.
                        strDigiPreviewPath = strDigiPreviewPath + "\\" + "Attachment" + ext;
                        fs = new FileStream(strDigiPreviewPath, FileMode.Create);//creating a attachment from memory stream
                        fs.Write(attachmentData, 0, attachmentData.Length);
                        fs.Close();
                    }
                    catch (Exception err) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnOpen_Click", "While saving attachment to file system", err); }
                    finally { attachmentData = null; }
                    // true makes ShowAttachmentPrevieww delete the file once the dialog closes.
                    ShowAttachmentPrevieww(comboBox_Attachments.SelectedItem.ToString(), strDigiPreviewPath, true);
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "btnOpen_Click", ex); }
            finally
            {
                // Closing the stream again is harmless, because FileStream tolerates repeated
                // Close calls.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
        }

        /// <summary>
        /// Asks the running-object table for an active Excel application. A COMException, raised
        /// when none is registered, maps to null. Other exceptions go to the caller.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Application TryGetExistingExcelApplication()
         {
             try
             {
                 object excelApp = System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");
                 return (Microsoft.Office.Interop.Excel.Application)excelApp;
             }
             catch (System.Runtime.InteropServices.COMException)
             {
                 return null;
             }
        }

        #region Attachment Preview Methods

        /// <summary>
        /// Shows the preview modally, so this call blocks until the dialog closes. Only then, when
        /// asked, does it close preview-folder workbooks and delete the file.
        /// </summary>
        internal void ShowAttachmentPrevieww(string AttachmentName, string AttachmentPath, bool DeleteAttachmentFromFileSystemAfterPreview)
        {
            SelriVel.UI.MailPreview.Forms.AttachmentPreview obj_attachmentPreview = null;
            try
            {
                // Hands the dialog the shared preview-control mode and the bytes last stored in
                // m_Attachmentbyte.
                obj_attachmentPreview = new SelriVel.UI.MailPreview.Forms.AttachmentPreview(AttachmentName, AttachmentPath, m_PreviewAttachmentInControl, m_Attachmentbyte);
                obj_attachmentPreview.ShowDialog();
                if (DeleteAttachmentFromFileSystemAfterPreview)
                { 
                    // Workbooks are closed before the delete, since Excel may still hold the file
                    // open. If File.Delete throws, the error is logged and the file stays.
                    KillExcelWorkBookInstances();
                    File.Delete(AttachmentPath);
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "ShowAttachmentPreview", ex); }
            finally
            { obj_attachmentPreview = null; }
        }
        /// <summary>
        /// Kills every process whose name is exactly EXCEL, whichever program started it.
        /// KillExcelWorkBookInstances calls it when closing workbooks through COM fails.
        /// </summary>
        public void KillExcelInstanceIfWorkBookZFailure()
        {
            try
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process process in processes)
                {
                    // The comparison is ordinal and case-sensitive, so only the exact name EXCEL
                    // matches.
                    if (process.ProcessName.ToString().Equals("EXCEL"))
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "ShowAttachmentPreview", ex); }
        }
        /// <summary>
        /// Through COM, closes each open workbook whose folder equals the preview folder, leaving
        /// other workbooks open. Any failure falls back to killing Excel.
        /// </summary>
        public void KillExcelWorkBookInstances()
        {
            try
            {
                Microsoft.Office.Interop.Excel.Application excelApplication = TryGetExistingExcelApplication();
                if (excelApplication != null)
                {
                    // Missing.Value fills the optional COM parameters of Workbook.Close.
                    object optionalValue = System.Reflection.Missing.Value;
                    
                    var inst = excelApplication.Workbooks;
                   
                    GC.Collect();
                    foreach (Microsoft.Office.Interop.Excel.Workbook wb in inst)
                    {
                        string filename = wb.FullName;
                        // Cuts the path at the last backslash to get the folder.
                        // X:\Preview\Attachment.xlsx gives X:\Preview, which must equal
                        // m_strPreViewFolderPath exactly. A name with no backslash makes Substring
                        // throw, which leads to the kill fallback.
                        string str=filename.Substring(0, filename.LastIndexOf("\\"));
                        if (str.Equals(m_strPreViewFolderPath))
                        {
                            // true asks Excel to save changes while closing the workbook.
                            wb.Close(true, optionalValue, optionalValue);
                        }
                    }
                }
            }
            catch (Exception ex)
            { 
                // Any exception, including one from a single workbook, ends the loop and kills
                // every EXCEL process before logging.
                KillExcelInstanceIfWorkBookZFailure();
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "KillExcelWorkBookInstances", ex); 
            }
        }
        /// <summary>
        /// Kills every process named EXCEL, WINWORD or POWERPNT. Exceptions are swallowed, so the
        /// first one to fail, such as an access denial, stops the loop without any log entry.
        /// </summary>
        public void KillAllRelatedSubProcesses()
        {
            try
            {
                System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
                foreach (System.Diagnostics.Process process in processes)
                {
                    if (process.ProcessName.ToString().Equals("EXCEL"))
                    {
                        process.Kill();
                    }
                    if (process.ProcessName.Equals("WINWORD"))
                    {
                        process.Kill();
                    }
                    if (process.ProcessName.Equals("POWERPNT"))
                    {
                        process.Kill();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public void KillExcelInstance()
        {
        }
        /// <summary>
        /// Runs once when the control loads. It reads the company and product names for alert
        /// boxes, then shows one attachment panel according to the shared theme.
        /// </summary>
        private void MailControl_Load(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    if (webBrowser_Body != null)
                        webBrowser_Body.ScriptErrorsSuppressed = true;
                    // Reads CompanyName from the app settings. An empty or missing value, or an
                    // exception, falls back to the same fixed default name.
                    MessageClass.CompanyName = System.Configuration.ConfigurationManager.AppSettings["CompanyName"];
                    if (string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["CompanyName"]))
                        MessageClass.CompanyName = "PrinoVex";
                }
                catch (Exception err)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", "key 'CompanyName' could not be found i  app.config", err);
                    MessageClass.CompanyName = "PrinoVex";
                }
                try
                {
                    // A missing or empty Product setting becomes "Mail Preview". If an exception
                    // occurs, AppName keeps its earlier value.
                    MessageClass.AppName = System.Configuration.ConfigurationManager.AppSettings["Product"];
                    if (string.IsNullOrEmpty(MessageClass.AppName))
                        MessageClass.AppName = "Mail Preview";
                }
                catch (Exception err)
                {
                    MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", "key 'AppName' could not be found in app.config", err);
                }
                if (MailControl.m_attachmentTheme == AttachmentUITheme.ListView)
                {
                    pnlComboBoxAttachmentsList.Visible = false;
                    
                    flowLayout_AttachmentsList.Visible = true;

                    // First Time trying to show the blank attachments list
                    FillFlowLayoutWithAtttachmentsName(null);
                    flowLayout_AttachmentsList.AutoScroll = true;
                    flowLayout_AttachmentsList.HorizontalScroll.Visible = false;
                    flowLayout_AttachmentsList.VerticalScroll.Visible = true;
                    flowLayout_AttachmentsList.Dock = DockStyle.Fill;
                }
                else
                {
                    flowLayout_AttachmentsList.Visible = false;
                    pnlComboBoxAttachmentsList.Visible = true;
                    pnlComboBoxAttachmentsList.Dock = DockStyle.Fill;
                    // First Time trying to show the blank attachments list
                    FillComboBoxWithAttachmentNames(null);
                    // In the combo theme, the Open button is visible only while previews are
                    // enabled.
                    if (MailControl.m_attachPreview == PreviewAttachment.no)
                    {
                        btnOpen.Visible = false;
                    }
                    else
                    {
                        btnOpen.Visible = true;
                    }
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "MailControl_Load", ex); }
        }
        /// <summary>
        /// fill attachments name in FlowLayout table for listview theme
        /// </summary>
        /// <param name="AttachmentNames"></param>
        internal void FillFlowLayoutWithAtttachmentsName(string[] AttachmentNames)
        {
            // Walks backward so RemoveAt does not shift the indexes still to be visited. Only
            // ToolStrips added by earlier calls are removed and disposed; the designer's
            // toolStripAttachmentsList stays.
            try
            {
                for (int i = flowLayout_AttachmentsList.Controls.Count - 1; i >= 0; i--)
                {
                    Control ctl = flowLayout_AttachmentsList.Controls[i];
                    if (ctl is ToolStrip && ctl != toolStripAttachmentsList)
                    {
                        flowLayout_AttachmentsList.Controls.RemoveAt(i);
                        ctl.Dispose();
                    }
                }
                // A null or empty array stops after the clearing step.
                if (AttachmentNames != null && AttachmentNames.Length > 0)
                {
                    // All labels go into one new ToolStrip, which is added to the panel after the
                    // designer strip.
                    ToolStrip toolStrip = new ToolStrip();
                    ToolStripLabel objToolStripLabel = null;
                    toolStrip.AutoSize = true;
                    toolStrip.LayoutStyle = ToolStripLayoutStyle.Flow;
                    for (int EmailCounter = 0; EmailCounter < AttachmentNames.Length; EmailCounter++)
                    {
                        try
                        {
                            // Null or empty names are skipped, so for example three names with one
                            // empty give two labels.
                            if (!string.IsNullOrEmpty(AttachmentNames[EmailCounter]))
                            {
                                // With previews enabled, the label gets a double-click handler.
                                // These labels get no Tag, so that handler passes null to
                                // EventGetSelectedAttachmentData.
                                if (MailControl.m_attachPreview == PreviewAttachment.yes)
                                {
                                    objToolStripLabel = new ToolStripLabel();
                                    objToolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                                    // GetIcon may return null, and the null-conditional call then
                                    // leaves the label without an image. Icons are looked up in an
                                    // Icons folder beside the executing assembly.
                                    objToolStripLabel.Image = (System.Drawing.Image) this.GetIcon(AttachmentNames[EmailCounter], System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Icons\\")?.ToBitmap();
                                    objToolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                                    objToolStripLabel.Text = AttachmentNames[EmailCounter];
                                    objToolStripLabel.AutoSize = true;
                                    objToolStripLabel.DoubleClickEnabled = true;
                                    objToolStripLabel.DoubleClick += new EventHandler(Attachment_DoubleClick);
                                    toolStrip.Items.Add(objToolStripLabel);
                                }
                                else if (MailControl.m_attachPreview == PreviewAttachment.no)
                                {
                                    objToolStripLabel = new ToolStripLabel();
                                    objToolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                                    objToolStripLabel.Image = (System.Drawing.Image)this.GetIcon(AttachmentNames[EmailCounter], System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Icons\\")?.ToBitmap();
                                    objToolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                                    objToolStripLabel.Text = AttachmentNames[EmailCounter];
                                    objToolStripLabel.AutoSize = true;
                                    toolStrip.Items.Add(objToolStripLabel);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // An error on one name is logged and the loop moves on to the next.
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillTableLayoutWithAtttachmentsName", ex);
                        }                                                
                    }
                    flowLayout_AttachmentsList.Controls.Add(toolStrip);
                    flowLayout_AttachmentsList.Dock = DockStyle.Fill;                    
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillTableLayoutWithAtttachmentsName", ex); }
        }
        /// <summary>
        /// Forwards a label double-click to the shared attachment-open logic.
        /// </summary>
        private void Attachment_DoubleClick(object sender, EventArgs e)
        {
            this.btnAttachment_Click(sender, e);
        }
        /// <summary>
        /// Public entry to the same logic, wrapped in its own try so that callers never see an
        /// exception.
        /// </summary>
        public void AttachmentPreview_Click(object sender, EventArgs e)
        {
            try
            {
                this.btnAttachment_Click(sender, e);
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview", ex); }
        }
        /// <summary>
        /// Execute when user double clicks an attachment
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAttachment_Click(object sender, EventArgs e)
        {
            string filename, strDigiPreviewPath;          
            filename = strDigiPreviewPath = string.Empty;
            SelriVel.UI.MailPreview.Forms.AttachmentPreview obj_attachmentPreview = null;
            try
            {
                // On a 64-bit build the handler returns at once, so double-clicking shows no
                // preview.
                if (MessageClass.is64BitBuild())
                    return;
                Type stype = sender.GetType();
                // Compares the exact runtime type name, so a subclass of ToolStripLabel does not
                // pass this check.
                if (stype.ToString() == "System.Windows.Forms.ToolStripLabel")
                {
                    ToolStripLabel button = (ToolStripLabel)sender;
                    string buttonName = button.Text;
                    if (EventGetSelectedAttachmentData != null)
                    {
                        // Passes the Tag object that AddAttachment stored on the label.
                        byte[] attachmentData = EventGetSelectedAttachmentData(button.Tag);
                        if (attachmentData == null)
                        {
                            // With no data, the dialog is shown with only the name, with no path
                            // or bytes.
                            obj_attachmentPreview = new SelriVel.UI.MailPreview.Forms.AttachmentPreview(buttonName,null,m_PreviewAttachmentInControl,null);                                                      
                            obj_attachmentPreview.ShowDialog();
                        }
                        // Without a preview folder the handler logs and stops, and nothing is
                        // written.
                        if (string.IsNullOrEmpty(m_strPreViewFolderPath))
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "btn_Click", "PreView Folder Path is Empth");
                            return;
                        }
                        string strDigiPreviewPath1 = m_strPreViewFolderPath;
                        if (!System.IO.Directory.Exists(strDigiPreviewPath1))//checking if preview directory exists
                        {
                            System.IO.Directory.CreateDirectory(strDigiPreviewPath1);//if not creating preview directory
                        }
                        // Takes the text from the last dot onward. notes.v2.log gives .log, which
                        // becomes .txt below. A name with no dot, such as README, is used whole,
                        // which gives the file AttachmentREADME.
                        string str = buttonName;

                        if (str.Contains("."))
                            str = str.Substring(str.LastIndexOf('.'));
                        else
                            str = buttonName;

                        string extention = str;
                        if (extention.ToLower() == ".eml")//Word engine is not able open a eml file as it is a non office file.(i.e Outlook)
                            extention = ".mht";
                        // .log files are written with a .txt extension.
                        if(extention.ToLower().Equals(".log"))
                            extention=".txt";

                        strDigiPreviewPath = strDigiPreviewPath1 + "\\" + "Attachment" + extention;
                        // Use a new file name if the file is already in use by another instance
                        if (System.IO.File.Exists(strDigiPreviewPath))
                        {
                            strDigiPreviewPath = string.Empty;
                            // Finds the first free numbered name, so an existing Attachment.pdf
                            // leads to Attachment0.pdf, or Attachment1.pdf if Attachment0.pdf is
                            // taken too.
                            RenameFileWithNewName("Attachment", ref filename, strDigiPreviewPath1, extention);
                            strDigiPreviewPath = strDigiPreviewPath1 + "\\" + filename + extention;
                        }
                        // Creates or truncates the target and writes every byte before the preview
                        // opens.
                        FileStream fs = new FileStream(strDigiPreviewPath, FileMode.Create);//creating a attachment from memory stream
                        fs.Write(attachmentData, 0, attachmentData.Length);
                        fs.Close();
                        // Keeps the bytes so that ShowAttachmentPrevieww can pass them to the
                        // dialog as well as the file path.
                        m_Attachmentbyte = attachmentData;
                        attachmentData = null;
                        // The written file is deleted after the dialog closes.
                        ShowAttachmentPrevieww(buttonName, strDigiPreviewPath, true);
                    }
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "btn_Click", ex); }
            finally
            {
                obj_attachmentPreview = null;
            }
        }
        /// <summary>
        /// Generates a new file name OldFileName0, OldFileName1, ... that does not exist yet in the given folder.
        /// </summary>
        /// <param name="f_oldFileName">Old file name for generating new file name</param>
        /// <param name="f_fileName">storing variable of Newly generated file name</param>
        /// <param name="p_previewFolderPath">Folder path</param>
        /// <param name="f_fileExtention">File extention</param>
        private void RenameFileWithNewName(string f_oldFileName, ref string f_fileName, string p_previewFolderPath, string f_fileExtention)
        {
            // Starts at 0 and counts up until the file name is free. For example, if
            // Attachment0.xlsx and Attachment1.xlsx exist, the loop stops at 2 and returns
            // Attachment2. The loop has no upper bound.
            int fileCount = 0;
            string newFileName = string.Empty;
            try
            {
                while (true)
                {
                    newFileName = f_oldFileName;
                    newFileName += fileCount;
                    if (File.Exists(p_previewFolderPath + "\\" + newFileName + f_fileExtention))
                    {
                        fileCount++;
                        continue;
                    }
                    else
                        break;
                }
                // Written only on success. After an exception the caller's value is unchanged, and
                // btnAttachment_Click passes an empty string.
                f_fileName = newFileName;
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "RenameFileWithNewName", ex); }
            finally
            {
                p_previewFolderPath = null; f_oldFileName = null; newFileName=null;
            }
        }

        
        #endregion
        /// <summary>
        /// fill attachments name in ComboBox for combobox theme
        /// </summary>
        /// <param name="AttachmentNames"></param>
        internal void FillComboBoxWithAttachmentNames(string[] AttachmentNames)
        {
            // Refills the combo box from scratch, keeping order and skipping null or empty names.
            try
            {
                try
                {
                    // Errors while clearing are ignored so that the refill still runs.
                    comboBox_Attachments.Items.Clear();
                }
                catch (Exception)
                {
                }
                if (AttachmentNames != null && AttachmentNames.Length > 0)
                {
                    for (int EmailCounter = 0; EmailCounter < AttachmentNames.Length; EmailCounter++)
                    {
                        try
                        {
                            if (!string.IsNullOrEmpty(AttachmentNames[EmailCounter]))
                            {
                                comboBox_Attachments.Items.Add(AttachmentNames[EmailCounter]);
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillComboBoxWithAttachmentNames", "for", ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "FillComboBoxWithAttachmentNames", ex); }
        }
        /// <summary>
        /// Gets the shell's small icon for a file type without needing the real file. It creates an
        /// empty Archiving.C placeholder in the icons folder, copies it to Archiving plus the
        /// extension, and asks SHGetFileInfo for that copy's icon. For example, budget.xlsx uses
        /// Archiving.xlsx.
        /// </summary>
        private Icon GetIcon(string fileName, string PathToStoreIcons)
        {
            Icon ic;
            
            Helper.SHFILEINFO info = new Helper.SHFILEINFO();
            string extension = null;

            // Requests the icon handle at small size.
            SHGFI flags = SHGFI.Icon | SHGFI.SmallIcon;

            string pathToAppDataFolder = PathToStoreIcons;
            
            try
            {
                System.IO.DirectoryInfo info1 = new System.IO.DirectoryInfo(pathToAppDataFolder);
                if (info1.Exists == false)
                    info1.Create();
                System.IO.FileInfo info1a = new System.IO.FileInfo(pathToAppDataFolder + "Archiving.C");
                if (info1a.Exists == false)
                {
                    System.IO.FileStream fs = info1a.Create();
                    fs.Close();
                }
                string str = fileName;
                // A name without a dot uses "." as its extension, so the file looked up is
                // Archiving.
                if(str.Contains("."))
                    extension = fileName.Substring(fileName.LastIndexOf('.'));
                else
                    extension =".";

                // Each extension is copied only once; later calls reuse the existing file.
                if (System.IO.File.Exists(pathToAppDataFolder + "Archiving" + extension) == false)
                    System.IO.File.Copy(pathToAppDataFolder + "Archiving.C", pathToAppDataFolder + "Archiving" + extension);
                IntPtr result = Helper.SHGetFileInfo(pathToAppDataFolder + "Archiving" + extension, 0, out info, (uint)Marshal.SizeOf(info), flags);
            }
            catch (Exception)
            {
            }
            try
            {
                ic = System.Drawing.Icon.FromHandle(info.hIcon);
                return ic;
            }
            catch
            {
                ic = null;
                return null;
            }
        }
        private void exLabel5_Click(object sender, EventArgs e)
        {

        }

        private void pnlSubjectVal_Paint(object sender, PaintEventArgs e)
        {

        }

        private void pnlHeader_Paint(object sender, PaintEventArgs e)
        {

        }
        #region Utilities Methods

        private void pnlComboBoxAttachmentsList_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// Resets the shared copy-done flag in MessageClass to false.
        /// </summary>
        internal void showProcess()
        {
            try
            {
                MessageClass.obj_isCopyDone = false;
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", ex); }
        }
        #endregion Utilities Methods
        #region Add Value methods

        /// <summary>
        /// To assign the variables of passing values to table contol for displayuing thier structure with values
        /// </summary>
        public void AssignValues(string From, string To, string CC, string Subject, string SentOn, string Body, string[] AttachmentNames, Object MailTag)
        {
            // Fills the header and sets the body as HTML in the browser. Attachment names are
            // applied only in the list-view theme, and Bcc is not set here.
            try
            {
                this.richTextBoxFrom.Text = From;
                this.txtTo.Text = To;
                this.txtCC.Text = CC;
                this.txtSubj.Text = Subject;
                this.lblSentOn.Text = SentOn;
                this.webBrowser_Body.DocumentText = Body;
                // Kept so that attachment lookups can be tied to this mail.
                SelectedMailTag = MailTag;
                if (MailControl.m_attachmentTheme == MailControl.AttachmentUITheme.ListView)
                {
                    FillFlowLayoutWithAtttachmentsName(AttachmentNames);
                }
            }
            catch (Exception ex)
            { MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignValues", ex); }
            finally
            {
                MailTag = null;
                Body = null;
            }
        }

        /// <summary>
        /// Plain-text overload: the value is loaded as Text, not as RTF.
        /// </summary>
        private void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string Value, HighlightTokens[] tokens)
        {
            HighLightRichTextBox(ref p_objRichTextBox, Value, tokens, false);
        }
        
        /// <summary>
        /// Loads the text, clears old highlighting, gathers selection ranges for every token, then
        /// applies them in one Highlight call. Tokens in the standard, proximity, stem and fuzzy
        /// modes are highlighted at once by the library instead of being collected.
        /// </summary>
        private void HighLightRichTextBox(ref Tarro.Windows.Forms.RichTextBox p_objRichTextBox, string p_Value, HighlightTokens[] tokens, bool blIsRTFScript)
        {
            try
            {
                // Hidden while text and colours change and shown again at the end. If an exception
                // reaches the outer catch, the box stays hidden.
                p_objRichTextBox.Visible = false;
                if(blIsRTFScript)
                     p_objRichTextBox.Rtf = p_Value;
                else
                    p_objRichTextBox.Text = p_Value;
                int colorCounter = 0;
                p_objRichTextBox.DeselectAll();
                p_objRichTextBox.ScrollToStart();
                p_objRichTextBox.SelectionBackColor = Color.White;
                p_objRichTextBox.ClearBackColor(true);
                // Without tokens, the box just shows the text with a cleared background.
                if (tokens != null && tokens.Length > 0)
                {
                    if (blIsRTFScript)
                        p_objRichTextBox.Rtf = p_Value;
                    else
                        p_objRichTextBox.Text = p_Value;
                    
                    List<SelectionIndex> SelectionIndexes = new List<SelectionIndex>();
                    List<SelectionIndex> SelectionIndexesForQuery = new List<SelectionIndex>();
                    
                    for (int i = 0; i < tokens.Length; i++)
                    {
                        string token = tokens[i].value;
                        string textTerm;
                        // Outer quotes are removed, so a token given as "invoice" in quotes
                        // searches for invoice.
                        textTerm = token.Trim('"');
                        
                        // For these modes, with the Nothing or Contains template, the token is
                        // searched case-insensitively in the trimmed text. A hit is highlighted
                        // right away in the token's colour. Other templates in these modes
                        // highlight nothing.
                        if (tokens[i].objSearchMode == SearchMode.StandardSearch || 
                            tokens[i].objSearchMode == SearchMode.ProximitySearch || 
                            tokens[i].objSearchMode == SearchMode.StemSearch || 
                            tokens[i].objSearchMode == SearchMode.FuzzySearch)
                        {
                            if (tokens[i].objRegexTemplate == RegularExpressionTemplate.Nothing ||
                                tokens[i].objRegexTemplate == RegularExpressionTemplate.Contains)
                            {
                                if ((p_objRichTextBox.Text.ToLower().Trim(' ')).Contains(textTerm.ToLower().Trim(' ')))
                                {
                                    if (colorCounter >= this.colorHighlightSequence.Length) { colorCounter = 0; }
                                    p_objRichTextBox.Highlight(textTerm, tokens[i].objColor, false, false, ref SelectionIndexesForQuery, true);
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                int startIndex = -1, endIndex = -1;

                                // In regular-expression mode, StartsWith and EndsWith give at most
                                // one range through GetSelectionIndex. Contains and Nothing
                                // collect every match.
                                if (tokens[i].objSearchMode == SearchMode.RegularExpressionSearch)
                                {
                                    if (tokens[i].objRegexTemplate != RegularExpressionTemplate.Nothing &&
                                                tokens[i].objRegexTemplate != RegularExpressionTemplate.Contains)
                                    {
                                        GetSelectionIndex(p_objRichTextBox.Text, textTerm, tokens[i].objRegexTemplate, out startIndex, out endIndex);
                                        if (startIndex != -1)
                                        {
                                            SelectionIndex Sidx = new SelectionIndex(startIndex, endIndex, tokens[i].objColor);
                                            SelectionIndexesForQuery.Add(Sidx);
                                        }
                                    }
                                    else
                                    {
                                        List<SelectionIndex> SelectionIndexesFound = null;
                                        GetSelectionIndexes(p_objRichTextBox.Text, textTerm, tokens[i].objColor, out SelectionIndexesFound);
                                        if (SelectionIndexesFound != null && SelectionIndexesFound.Count > 0)
                                        {
                                            SelectionIndexesForQuery.AddRange(SelectionIndexesFound);
                                        }
                                    }
                                }
                                else if (tokens[i].objSearchMode == SearchMode.WildcardSearch)
                                {                                    
                                    List<SelectionIndex> SelectionIndexesFound = null;
                                    GetSelectionIndexes(p_objRichTextBox.Text, textTerm, tokens[i].objColor, out SelectionIndexesFound);
                                    if (SelectionIndexesFound != null && SelectionIndexesFound.Count > 0)
                                    {
                                        SelectionIndexesForQuery.AddRange(SelectionIndexesFound);
                                    }
                                }
                            }
                            catch (Exception notFoundEx) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", notFoundEx); }
                        }
                    }
                    try
                    {
                        SelectionIndexesForQuery.AddRange(SelectionIndexes);
                        // Clears the background again, then paints every collected range in one
                        // call. Any error here is ignored, so the box still becomes visible.
                        p_objRichTextBox.SelectionBackColor = Color.White;
                        p_objRichTextBox.ClearBackColor(true);
                        p_objRichTextBox.Highlight(SelectionIndexesForQuery);
                    }
                    catch (Exception) { }
                    SelectionIndexes = null;
                }
                p_objRichTextBox.Visible = true;
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "HighLightRichTextBox", ex); }
        }

        /// <summary>
        /// Finds the first case-insensitive match of Token under a template. StartsWith allows
        /// leading non-word characters, so in "  Re: invoice" the token Re matches "  Re" at index
        /// 0. The token is not escaped, so its regex metacharacters apply, and an invalid pattern
        /// is logged with both outputs left at -1.
        /// </summary>
        private void GetSelectionIndex(string Text, string Token, RegularExpressionTemplate objTemplate,
                                       out int StartIndex, out int EndIndex)
        {
            string strMethodName = "GetSelectionIndex";
            string strExpression = null;
            StartIndex = -1; EndIndex = -1;
            // Matches any one character that is not a letter, digit or underscore. Used to skip
            // punctuation and spaces at the text's edges.
            string strNonCharsExpression = @"[^\w]";
            try
            {
                if (!String.IsNullOrEmpty(Token))
                {
                    if (objTemplate == RegularExpressionTemplate.StartsWith)
                        strExpression = @"^" + strNonCharsExpression + "*" + Token;
                    else if (objTemplate == RegularExpressionTemplate.EndsWith)
                        strExpression = Token + strNonCharsExpression + "*$";
                    else if (objTemplate == RegularExpressionTemplate.Contains || objTemplate == RegularExpressionTemplate.Nothing)
                        strExpression = Token;
                    
                    System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(Text, strExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (match != null && match.Success)
                    {
                        string strValue = match.Value;
                        StartIndex = match.Index;
                        // EndIndex receives the match length, not an end position. The
                        // SelectionIndex built from it therefore gets start and length, as in
                        // GetSelectionIndexes.
                        EndIndex = strValue.Length;
                    }
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
            finally
            { Text = null; Token = null; strMethodName = null; }
        }
        /// <summary>
        /// Returns every case-insensitive match of Token as a start and length in the given colour.
        /// In "aXa xa" the token a gives indexes 0, 2 and 5, each of length 1. The list is created
        /// before the try, so it is never null, even after an error.
        /// </summary>
        private void GetSelectionIndexes(string Text, string Token,Color color,out List<SelectionIndex> selectionIndexes)
        {
            string strMethodName = "GetSelectionIndexes";
            string strExpression = null;
            selectionIndexes = new List<SelectionIndex>();
            try
            {
                if (!String.IsNullOrEmpty(Token))
                {
                    strExpression = Token;

                    System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(Text, strExpression, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        string strValue = match.Value;
                        SelectionIndex selectionIndex = new SelectionIndex(match.Index, strValue.Length, color);
                        selectionIndexes.Add(selectionIndex);
                    }
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
            finally
            { Text = null; Token = null; strMethodName = null; }
        }
        

        /// <summary>
        /// check length of label value if size greater than given size then create new tooltip strign and return it
        /// </summary>
        /// <param name="p_strFinalTrimedString"></param>
        /// <param name="p_strOriginalValue"></param>
        public void CheckLengthOfValue(ref string p_strFinalTrimedString, string p_strOriginalValue)
        {
            // A null original leaves the ref argument unchanged. Otherwise both branches store the
            // original as it is, so a 60-character value comes back with all 60 characters.
            try
            {
                if (p_strOriginalValue == null)
                    return;
                if (p_strOriginalValue.Length > 54)
                {
                    p_strFinalTrimedString = p_strOriginalValue;
                }
                else
                {
                    p_strFinalTrimedString = p_strOriginalValue;
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "CheckLengthOfValue", ex); }
        }

        /// <summary>
        /// Replaces each listed character with a space; for example a+b(c) becomes "a b c ". For
        /// null input, each Replace throws inside the inner catch and null is returned.
        /// </summary>
        private string removeSpecialChars_forStandardAnalyzer(string p_stringToAdd)
        {
            string res = string.Empty;
            char[] specialChars = { 
                                    '\\','+', '-', '!', '(', ')', ':', '^','[', ']', 
                                    '{', '}', '~',
                                    '*','?','#','.',','
                                     };
            try
            {
                res = p_stringToAdd;
                foreach (char character in specialChars)
                {
                    try
                    {
                        res = res.Replace(character, ' ');
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "removeSpecialChars_forStandardAnalyzer", ex); }
            finally
            { specialChars = null; }
            return res;
        }

        #region Attachment Display Methods

        /// <summary>
        /// Adds one attachment label in the list-view theme. In the combo theme nothing is added,
        /// and only the panel's Dock is set. A null Value throws at EndsWith and is logged.
        /// </summary>
        public void AddAttachment(string Value, Object Tag, bool blHighlight, Color p_objColor)
        {
            try
            {
                // Trailing NUL characters are removed, so "a.pdf\0\0" is shown as a.pdf.
                if (Value.EndsWith("\0"))
                    Value = Value.TrimEnd('\0');
                if (MailControl.m_attachmentTheme == AttachmentUITheme.ListView)
                {
                    ToolStripLabel objToolStripLabel = new ToolStripLabel();
                    #region Select Object's BackColor
                    // Highlighted attachments use the caller's colour. The others use the header
                    // background colour set in InitializeComponent.
                    if (blHighlight)
                    {
                        objToolStripLabel.BackColor = p_objColor;
                    }
                    else
                    {
                        objToolStripLabel.BackColor = Color.FromArgb(190, 218, 255);
                    }
                    #endregion
                    objToolStripLabel.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                    objToolStripLabel.Image = (System.Drawing.Image)this.GetIcon(Value, System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\Icons\\")?.ToBitmap();
                    objToolStripLabel.TextImageRelation = TextImageRelation.ImageBeforeText;
                    objToolStripLabel.Text = Value;

                    
                    objToolStripLabel.AutoSize = true;
                    // The Tag is what btnAttachment_Click later passes to
                    // EventGetSelectedAttachmentData to get this attachment's bytes.
                    objToolStripLabel.Tag = Tag;
                    objToolStripLabel.DoubleClickEnabled = true;
                    this.toolStripAttachmentsList.Items.Add(objToolStripLabel);
                    // Double-click is enabled on every label, but the handler is attached only
                    // while previews are enabled.
                    if (MailControl.m_attachPreview == PreviewAttachment.yes)
                    {
                        objToolStripLabel.DoubleClick += new EventHandler(Attachment_DoubleClick);

                    }
                    objToolStripLabel = null;
                }
                flowLayout_AttachmentsList.Dock = DockStyle.Fill;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AssignValues", ex);
            }
            finally
            { Tag = null; }
        }
        #endregion

        #endregion

        #region Reset Controls

        public void ResetMailControl()
        {
            string strMethodName = "ResetMainControl";
            try
            {
                // Each field is cleared twice, first with null and then with an empty string, and
                // the attachment labels are removed. Strips added by
                // FillFlowLayoutWithAtttachmentsName and the combo-box items are not cleared here.
                txtTo.Text = (string)null;
                txtCC.Text = (string)null;
                richTextBoxBCC.Text = (string)null;
                txtSubj.Text = (string)null;
                lblSentOn.Text = (string)null;
                webBrowser_Body.DocumentText = (string)null;
                richTextBoxFrom.Text = (string)null;
                richTextBoxBody.Text = (string)null;
                txtTo.Text = (string)null;
                txtCC.Text = "";
                richTextBoxBCC.Text = "";
                txtSubj.Text = "";
                lblSentOn.Text = "";
                webBrowser_Body.DocumentText = "";
                richTextBoxFrom.Text = "";
                richTextBoxBody.Text = "";
                
                this.toolStripAttachmentsList.Items.Clear();

                // Resets the body area to the browser, the same view that AssignValues and HTML
                // bodies use.
                richTextBoxBody.Visible = false;
                webBrowser_Body.Visible = true;
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex); }
        }
        #endregion

        #region Add Value Func
        /// <summary>
        /// Sets one header field, highlighting it with the given tokens, and puts the full value in
        /// that field's tooltip.
        /// </summary>
        public void AddValue(AttributeName type, string Value, HighlightTokens[] tokens)
        {
            string methodName = "AddValue";
            try
            {
                switch (type)
                {
                    case AttributeName.TO:
                        HighLightRichTextBox(ref txtTo, Value, tokens);
                        // Only the To tooltip is shortened. A 5000-character list keeps all its
                        // text in the box, but the tooltip gets the first 3999 characters. A null
                        // Value throws here after highlighting, so no tooltip is set.
                        if (Value.Length > 4000)
                        {
                            Value = Value.Substring(0, 3999);
                        }
                        this.ToolTipForMailDetails.SetToolTip(this.txtTo, Value);
                        break;
                    case AttributeName.CC:
                        HighLightRichTextBox(ref txtCC, Value, tokens);
                        this.ToolTipForMailDetails.SetToolTip(this.txtCC,Value);
                        break;
                    case AttributeName.SUBJECT:
                        // With no tokens, the plain subject box is shown. With tokens, the
                        // highlighting box is used, and only one of the two is visible at a time.
                        if (tokens == null || tokens.Length <= 0)
                        {
                            this.txtSubj.Visible = false;
                            richSubjectValue.Visible = true;
                            richSubjectValue.Text = Value;
                            ToolTipForMailDetails.SetToolTip(richSubjectValue, Value);
                        }
                        else
                        {
                            this.txtSubj.Visible = true;
                            richSubjectValue.Visible = false;
                            HighLightRichTextBox(ref txtSubj, Value, tokens);
                            this.ToolTipForMailDetails.SetToolTip(this.txtSubj, Value);
                        }

                        break;
                    case AttributeName.BCC:
                        HighLightRichTextBox(ref richTextBoxBCC, Value, tokens);
                        this.ToolTipForMailDetails.SetToolTip(this.richTextBoxBCC, Value);
                        break;
                    
                    case AttributeName.FROM:
                        this.HighLightRichTextBox(ref richTextBoxFrom, Value, tokens);
                        this.ToolTipForMailDetails.SetToolTip(this.richTextBoxFrom, Value);
                        break;
                    case AttributeName.SENT_DATE:
                        this.lblSentOn.Text = Value;
                        // The date label is coloured only when the first token equals the value
                        // exactly. Other tokens are ignored, and a colour from an earlier call is
                        // not reset.
                        if (tokens != null && tokens.Length > 0)
                        {
                            if (tokens[0].value == Value)
                            {
                                lblSentOn.BackColor = tokens[0].objColor;
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }
        #endregion

        /// <summary>
        /// Set Body of MailControl to HTML, Normal, RichtextBox
        /// </summary>
        /// <param name="Value">Body strign</param>
        /// <param name="f_bodyType">Normal,HTML,RTF</param>
        public void AddBody(String Value, BodyType f_bodyType,HighlightTokens[] tokens)
        {
            string methodName = "AddBody";
            try
            {
                // Shows exactly one of the two body controls. NORMAL and RTF share the rich text
                // box and differ only in whether the value is loaded as Text or as Rtf.
                switch (f_bodyType)
                {
                    case BodyType.NORMAL:
                        richTextBoxBody.Visible = true;
                        webBrowser_Body.Visible = false;
                        HighLightRichTextBox(ref richTextBoxBody, Value, tokens,false);
                        break;
                    case BodyType.HTML:
                        richTextBoxBody.Visible = false;
                        webBrowser_Body.Visible = true;
                        // HTML bodies ignore the tokens, so nothing is highlighted in the browser.
                        webBrowser_Body.DocumentText = Value;
                        break;
                    case BodyType.RTF:
                        richTextBoxBody.Visible = true;
                        webBrowser_Body.Visible = false;
                        HighLightRichTextBox(ref richTextBoxBody, Value, tokens,true);
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }
        /// <summary>
        /// Set body of MailControl as webbrowser object
        /// </summary>
        /// <param name="FilePath"></param>
        public void AddBody(String FilePath)
        {
            string methodName = "AddBody";
            try
            {
                // Builds a new browser on each call: it detaches and disposes the old one, creates
                // a MailBodyBrowser, wires the one-time Navigated handler, adds it to the panel
                // and navigates. Only the settings made in this method apply to the new browser,
                // not the ones set in InitializeComponent.
                richTextBoxBody.Visible = false;
                if (webBrowser_Body != null)
                {
                    if (pnlBodyContents.Controls.Contains(webBrowser_Body))
                    {
                        this.pnlBodyContents.Controls.Remove(webBrowser_Body);
                    }
                    webBrowser_Body.Dispose();
                    webBrowser_Body = null;
                }
                webBrowser_Body = new MailBodyBrowser();

                webBrowser_Body.ScriptErrorsSuppressed = true;
                webBrowser_Body.Dock = DockStyle.Fill;

                // The handler refreshes the page once and then removes itself, so later
                // navigations are not refreshed.
                this.webBrowser_Body.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Body_Navigated);

                webBrowser_Body.Visible = true;
                this.pnlBodyContents.Controls.Add(webBrowser_Body);

                // FilePath is passed to Navigate as given, so it must be a path or URL the browser
                // can open.
                webBrowser_Body.Navigate(FilePath);
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, methodName, ex);
            }
        }
        private void webBrowser_Body_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Sets the control back to enabled.
            this.Enabled = true;
            
        }
        private void webBrowser_Body_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            string strMethodName = "webBrowser_Body_Navigated";
            try
            {
                // Refreshes after the first navigation and then detaches. Removing a new delegate
                // instance works because delegates with the same target and method compare equal.
                webBrowser_Body.Refresh();
                webBrowser_Body.Navigated -=
                        new System.Windows.Forms.WebBrowserNavigatedEventHandler(
                        this.webBrowser_Body_Navigated);
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, strMethodName, ex.Message); }
        }

        /// <summary>
        /// The browser that shows a mail's HTML body. Its site answers the browser's download-control ambient property
        /// (DISPID_AMBIENT_DLCONTROL) so that the mail's images, videos and sounds load as before but no script in it runs.
        /// </summary>
        private class MailBodyBrowser : WebBrowser
        {
            /// <summary>
            /// Gives the browser MailBodySite as its site, so the ambient-property queries
            /// described above reach that class.
            /// </summary>
            protected override WebBrowserSiteBase CreateWebBrowserSiteBase()
            {
                return new MailBodySite(this);
            }

            /// <summary>
            /// The browser reads ambient properties through its site's IDispatch. The runtime
            /// routes those calls to IReflect.InvokeMember, with names of the form [DISPID=n].
            /// </summary>
            private class MailBodySite : WebBrowserSite, IReflect
            {
                // DLCTL_DLIMAGES | DLCTL_VIDEOS | DLCTL_BGSOUNDS (the browser's defaults) | DLCTL_NO_SCRIPTS
                private const int DLCONTROL = 0x10 | 0x20 | 0x40 | 0x80;

                public MailBodySite(WebBrowser p_objHost) : base(p_objHost)
                {
                }

                object IReflect.InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
                {
                    // Only this one ambient property is answered with the fixed flags. Every other
                    // name falls through to ordinary reflection on the site.
                    if (name == "[DISPID=-5512]")
                    {
                        return DLCONTROL;
                    }
                    // Forwards any other member name to the site's own runtime type, using the
                    // caller's target and arguments.
                    return GetType().InvokeMember(name, invokeAttr, binder, target, args, modifiers, culture, namedParameters);
                }

                /// <summary>
                /// The remaining IReflect members all delegate to the site's runtime type, so
                /// reflection sees its real fields, methods and properties.
                /// </summary>
                Type IReflect.UnderlyingSystemType { get { return GetType(); } }
                FieldInfo IReflect.GetField(string name, BindingFlags bindingAttr) { return GetType().GetField(name, bindingAttr); }
                FieldInfo[] IReflect.GetFields(BindingFlags bindingAttr) { return GetType().GetFields(bindingAttr); }
                MemberInfo[] IReflect.GetMember(string name, BindingFlags bindingAttr) { return GetType().GetMember(name, bindingAttr); }
                MemberInfo[] IReflect.GetMembers(BindingFlags bindingAttr) { return GetType().GetMembers(bindingAttr); }
                MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr) { return GetType().GetMethod(name, bindingAttr); }
                MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers) { return GetType().GetMethod(name, bindingAttr, binder, types, modifiers); }
                MethodInfo[] IReflect.GetMethods(BindingFlags bindingAttr) { return GetType().GetMethods(bindingAttr); }
                PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr) { return GetType().GetProperty(name, bindingAttr); }
                PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers) { return GetType().GetProperty(name, bindingAttr, binder, returnType, types, modifiers); }
                PropertyInfo[] IReflect.GetProperties(BindingFlags bindingAttr) { return GetType().GetProperties(bindingAttr); }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip. The base call disposes the child controls, including
            // whichever browser is attached at that time.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTipForMailDetails = new System.Windows.Forms.ToolTip(this.components);
            this.pnlComboBoxAttachmentsList = new System.Windows.Forms.Panel();
            this.btnOpen = new System.Windows.Forms.Button();
            this.comboBox_Attachments = new System.Windows.Forms.ComboBox();
            this.richTextBoxBody = new Tarro.Windows.Forms.RichTextBox();
            this.webBrowser_Body = new MailBodyBrowser();
            this.tblMain = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayout_Header = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanelDateTime = new System.Windows.Forms.TableLayoutPanel();
            this.lblHeader_DateTime = new System.Windows.Forms.Label();
            this.lblDateTimeColon = new System.Windows.Forms.Label();
            this.lblSentOn = new System.Windows.Forms.Label();
            this.richTextBoxFrom = new Tarro.Windows.Forms.RichTextBox();
            this.txtTo = new Tarro.Windows.Forms.RichTextBox();
            this.txtCC = new Tarro.Windows.Forms.RichTextBox();
            this.richTextBoxBCC = new Tarro.Windows.Forms.RichTextBox();
            this.lblHeader_Attachment = new System.Windows.Forms.Label();
            this.lblHeader_Subject = new System.Windows.Forms.Label();
            this.lblHeader_bcc = new System.Windows.Forms.Label();
            this.lblHeader_CC = new System.Windows.Forms.Label();
            this.lblHeader_To = new System.Windows.Forms.Label();
            this.lblHeader_From = new System.Windows.Forms.Label();
            this.lblSubjectColon = new System.Windows.Forms.Label();
            this.lblBccColon = new System.Windows.Forms.Label();
            this.lblCcColon = new System.Windows.Forms.Label();
            this.lblToColon = new System.Windows.Forms.Label();
            this.lblFromColon = new System.Windows.Forms.Label();
            this.lblAttachmentColon = new System.Windows.Forms.Label();
            this.flowLayout_AttachmentsList = new System.Windows.Forms.FlowLayoutPanel();
            this.toolStripAttachmentsList = new System.Windows.Forms.ToolStrip();
            this.pnlSubjectValue = new System.Windows.Forms.Panel();
            this.richSubjectValue = new System.Windows.Forms.RichTextBox();
            this.txtSubj = new Tarro.Windows.Forms.RichTextBox();
            this.pnlBodyContents = new System.Windows.Forms.Panel();
            this.pnlComboBoxAttachmentsList.SuspendLayout();
            this.tblMain.SuspendLayout();
            this.tableLayout_Header.SuspendLayout();
            this.tableLayoutPanelDateTime.SuspendLayout();
            this.flowLayout_AttachmentsList.SuspendLayout();
            this.pnlSubjectValue.SuspendLayout();
            this.pnlBodyContents.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlComboBoxAttachmentsList
            // 
            this.pnlComboBoxAttachmentsList.Controls.Add(this.btnOpen);
            this.pnlComboBoxAttachmentsList.Controls.Add(this.comboBox_Attachments);
            this.pnlComboBoxAttachmentsList.Location = new System.Drawing.Point(471, 39);
            this.pnlComboBoxAttachmentsList.Margin = new System.Windows.Forms.Padding(0);
            this.pnlComboBoxAttachmentsList.Name = "pnlComboBoxAttachmentsList";
            this.pnlComboBoxAttachmentsList.Size = new System.Drawing.Size(290, 31);
            this.pnlComboBoxAttachmentsList.TabIndex = 4;
            this.pnlComboBoxAttachmentsList.Visible = false;
            this.pnlComboBoxAttachmentsList.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlComboBoxAttachmentsList_Paint);
            // 
            // btnOpen
            // 
            this.btnOpen.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOpen.Location = new System.Drawing.Point(210, 3);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 23);
            this.btnOpen.TabIndex = 2;
            this.btnOpen.Text = "Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // comboBox_Attachments
            // 
            this.comboBox_Attachments.BackColor = System.Drawing.Color.White;
            this.comboBox_Attachments.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Attachments.FormattingEnabled = true;
            this.comboBox_Attachments.Location = new System.Drawing.Point(3, 3);
            this.comboBox_Attachments.Name = "comboBox_Attachments";
            this.comboBox_Attachments.Size = new System.Drawing.Size(201, 21);
            this.comboBox_Attachments.TabIndex = 1;
            // 
            // richTextBoxBody
            // 
            this.richTextBoxBody.BackColor = System.Drawing.Color.White;
            this.richTextBoxBody.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxBody.CausesValidation = false;
            this.richTextBoxBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBody.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxBody.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxBody.Name = "richTextBoxBody";
            this.richTextBoxBody.ReadOnly = true;
            this.richTextBoxBody.Size = new System.Drawing.Size(702, 217);
            this.richTextBoxBody.TabIndex = 7;
            this.richTextBoxBody.Text = "";
            this.richTextBoxBody.Visible = false;
            // 
            // webBrowser_Body
            // 
            this.webBrowser_Body.CausesValidation = false;
            this.webBrowser_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_Body.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser_Body.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_Body.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser_Body.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_Body.Name = "webBrowser_Body";
            this.webBrowser_Body.ScriptErrorsSuppressed = true;
            this.webBrowser_Body.Size = new System.Drawing.Size(702, 217);
            this.webBrowser_Body.TabIndex = 8;
            this.webBrowser_Body.WebBrowserShortcutsEnabled = false;           
            // 
            // tblMain
            // 
            this.tblMain.BackColor = System.Drawing.Color.Transparent;
            this.tblMain.ColumnCount = 1;
            this.tblMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Controls.Add(this.tableLayout_Header, 0, 0);
            this.tblMain.Controls.Add(this.pnlBodyContents, 0, 1);
            this.tblMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblMain.Location = new System.Drawing.Point(0, 0);
            this.tblMain.Margin = new System.Windows.Forms.Padding(0);
            this.tblMain.Name = "tblMain";
            this.tblMain.Padding = new System.Windows.Forms.Padding(1);
            this.tblMain.RowCount = 2;
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.tblMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblMain.Size = new System.Drawing.Size(704, 359);
            this.tblMain.TabIndex = 2;
            // 
            // tableLayout_Header
            // 
            this.tableLayout_Header.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tableLayout_Header.ColumnCount = 4;
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 85F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout_Header.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayout_Header.Controls.Add(this.tableLayoutPanelDateTime, 3, 0);
            this.tableLayout_Header.Controls.Add(this.richTextBoxFrom, 2, 0);
            this.tableLayout_Header.Controls.Add(this.txtTo, 2, 1);
            this.tableLayout_Header.Controls.Add(this.txtCC, 2, 2);
            this.tableLayout_Header.Controls.Add(this.richTextBoxBCC, 2, 3);
            this.tableLayout_Header.Controls.Add(this.lblHeader_Attachment, 0, 5);
            this.tableLayout_Header.Controls.Add(this.lblHeader_Subject, 0, 4);
            this.tableLayout_Header.Controls.Add(this.lblHeader_bcc, 0, 3);
            this.tableLayout_Header.Controls.Add(this.lblHeader_CC, 0, 2);
            this.tableLayout_Header.Controls.Add(this.lblHeader_To, 0, 1);
            this.tableLayout_Header.Controls.Add(this.lblHeader_From, 0, 0);
            this.tableLayout_Header.Controls.Add(this.lblSubjectColon, 1, 4);
            this.tableLayout_Header.Controls.Add(this.lblBccColon, 1, 3);
            this.tableLayout_Header.Controls.Add(this.lblCcColon, 1, 2);
            this.tableLayout_Header.Controls.Add(this.lblToColon, 1, 1);
            this.tableLayout_Header.Controls.Add(this.lblFromColon, 1, 0);
            this.tableLayout_Header.Controls.Add(this.lblAttachmentColon, 1, 5);
            this.tableLayout_Header.Controls.Add(this.flowLayout_AttachmentsList, 2, 5);
            this.tableLayout_Header.Controls.Add(this.pnlSubjectValue, 2, 4);
            this.tableLayout_Header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayout_Header.Location = new System.Drawing.Point(1, 1);
            this.tableLayout_Header.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.tableLayout_Header.Name = "tableLayout_Header";
            this.tableLayout_Header.RowCount = 6;
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayout_Header.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayout_Header.Size = new System.Drawing.Size(702, 139);
            this.tableLayout_Header.TabIndex = 1;
            // 
            // tableLayoutPanelDateTime
            // 
            this.tableLayoutPanelDateTime.ColumnCount = 3;
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tableLayoutPanelDateTime.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanelDateTime.Controls.Add(this.lblHeader_DateTime, 0, 0);
            this.tableLayoutPanelDateTime.Controls.Add(this.lblDateTimeColon, 1, 0);
            this.tableLayoutPanelDateTime.Controls.Add(this.lblSentOn, 2, 0);
            this.tableLayoutPanelDateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelDateTime.Location = new System.Drawing.Point(398, 0);
            this.tableLayoutPanelDateTime.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanelDateTime.Name = "tableLayoutPanelDateTime";
            this.tableLayoutPanelDateTime.RowCount = 1;
            this.tableLayoutPanelDateTime.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelDateTime.Size = new System.Drawing.Size(304, 22);
            this.tableLayoutPanelDateTime.TabIndex = 9;
            // 
            // lblHeader_DateTime
            // 
            this.lblHeader_DateTime.AutoSize = true;
            this.lblHeader_DateTime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_DateTime.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_DateTime.Location = new System.Drawing.Point(0, 0);
            this.lblHeader_DateTime.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_DateTime.Name = "lblHeader_DateTime";
            this.lblHeader_DateTime.Size = new System.Drawing.Size(70, 22);
            this.lblHeader_DateTime.TabIndex = 1;
            this.lblHeader_DateTime.Text = "Date Time";
            // 
            // lblDateTimeColon
            // 
            this.lblDateTimeColon.AutoSize = true;
            this.lblDateTimeColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDateTimeColon.Location = new System.Drawing.Point(70, 0);
            this.lblDateTimeColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblDateTimeColon.Name = "lblDateTimeColon";
            this.lblDateTimeColon.Size = new System.Drawing.Size(10, 22);
            this.lblDateTimeColon.TabIndex = 2;
            this.lblDateTimeColon.Text = ":";
            // 
            // lblSentOn
            // 
            this.lblSentOn.AutoSize = true;
            this.lblSentOn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSentOn.Location = new System.Drawing.Point(80, 0);
            this.lblSentOn.Margin = new System.Windows.Forms.Padding(0);
            this.lblSentOn.Name = "lblSentOn";
            this.lblSentOn.Size = new System.Drawing.Size(224, 22);
            this.lblSentOn.TabIndex = 2;
            this.lblSentOn.Text = "Sent on";
            // 
            // richTextBoxFrom
            // 
            this.richTextBoxFrom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richTextBoxFrom.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxFrom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxFrom.Location = new System.Drawing.Point(95, 0);
            this.richTextBoxFrom.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxFrom.Name = "richTextBoxFrom";
            this.richTextBoxFrom.ReadOnly = true;
            this.richTextBoxFrom.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxFrom.Size = new System.Drawing.Size(303, 22);
            this.richTextBoxFrom.TabIndex = 9;
            this.richTextBoxFrom.Text = "";
            this.richTextBoxFrom.WordWrap = false;
            // 
            // txtTo
            // 
            this.txtTo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtTo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.txtTo, 2);
            this.txtTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtTo.Location = new System.Drawing.Point(95, 22);
            this.txtTo.Margin = new System.Windows.Forms.Padding(0);
            this.txtTo.Name = "txtTo";
            this.txtTo.ReadOnly = true;
            this.txtTo.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtTo.Size = new System.Drawing.Size(607, 22);
            this.txtTo.TabIndex = 14;
            this.txtTo.Text = "";
            this.txtTo.WordWrap = false;
            // 
            // txtCC
            // 
            this.txtCC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.txtCC, 2);
            this.txtCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCC.Location = new System.Drawing.Point(95, 44);
            this.txtCC.Margin = new System.Windows.Forms.Padding(0);
            this.txtCC.Name = "txtCC";
            this.txtCC.ReadOnly = true;
            this.txtCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtCC.Size = new System.Drawing.Size(607, 22);
            this.txtCC.TabIndex = 15;
            this.txtCC.Text = "";
            this.txtCC.WordWrap = false;
            // 
            // richTextBoxBCC
            // 
            this.richTextBoxBCC.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richTextBoxBCC.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tableLayout_Header.SetColumnSpan(this.richTextBoxBCC, 2);
            this.richTextBoxBCC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBCC.Location = new System.Drawing.Point(95, 66);
            this.richTextBoxBCC.Margin = new System.Windows.Forms.Padding(0);
            this.richTextBoxBCC.Name = "richTextBoxBCC";
            this.richTextBoxBCC.ReadOnly = true;
            this.richTextBoxBCC.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxBCC.Size = new System.Drawing.Size(607, 22);
            this.richTextBoxBCC.TabIndex = 15;
            this.richTextBoxBCC.Text = "";
            this.richTextBoxBCC.WordWrap = false;
            // 
            // lblHeader_Attachment
            // 
            this.lblHeader_Attachment.AutoSize = true;
            this.lblHeader_Attachment.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_Attachment.Location = new System.Drawing.Point(0, 110);
            this.lblHeader_Attachment.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_Attachment.Name = "lblHeader_Attachment";
            this.lblHeader_Attachment.Size = new System.Drawing.Size(81, 13);
            this.lblHeader_Attachment.TabIndex = 0;
            this.lblHeader_Attachment.Text = "Attachments";
            // 
            // lblHeader_Subject
            // 
            this.lblHeader_Subject.AutoSize = true;
            this.lblHeader_Subject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_Subject.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_Subject.Location = new System.Drawing.Point(0, 88);
            this.lblHeader_Subject.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_Subject.Name = "lblHeader_Subject";
            this.lblHeader_Subject.Size = new System.Drawing.Size(85, 22);
            this.lblHeader_Subject.TabIndex = 4;
            this.lblHeader_Subject.Text = "Subject";
            // 
            // lblHeader_bcc
            // 
            this.lblHeader_bcc.AutoSize = true;
            this.lblHeader_bcc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_bcc.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_bcc.Location = new System.Drawing.Point(0, 66);
            this.lblHeader_bcc.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_bcc.Name = "lblHeader_bcc";
            this.lblHeader_bcc.Size = new System.Drawing.Size(85, 22);
            this.lblHeader_bcc.TabIndex = 0;
            this.lblHeader_bcc.Text = "Bcc";
            // 
            // lblHeader_CC
            // 
            this.lblHeader_CC.AutoSize = true;
            this.lblHeader_CC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_CC.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_CC.Location = new System.Drawing.Point(0, 44);
            this.lblHeader_CC.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_CC.Name = "lblHeader_CC";
            this.lblHeader_CC.Size = new System.Drawing.Size(85, 22);
            this.lblHeader_CC.TabIndex = 0;
            this.lblHeader_CC.Text = "Cc";
            // 
            // lblHeader_To
            // 
            this.lblHeader_To.AutoSize = true;
            this.lblHeader_To.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_To.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_To.Location = new System.Drawing.Point(0, 22);
            this.lblHeader_To.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_To.Name = "lblHeader_To";
            this.lblHeader_To.Size = new System.Drawing.Size(85, 22);
            this.lblHeader_To.TabIndex = 3;
            this.lblHeader_To.Text = "To";
            // 
            // lblHeader_From
            // 
            this.lblHeader_From.AutoSize = true;
            this.lblHeader_From.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblHeader_From.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader_From.Location = new System.Drawing.Point(0, 0);
            this.lblHeader_From.Margin = new System.Windows.Forms.Padding(0);
            this.lblHeader_From.Name = "lblHeader_From";
            this.lblHeader_From.Size = new System.Drawing.Size(85, 22);
            this.lblHeader_From.TabIndex = 4;
            this.lblHeader_From.Text = "From";
            // 
            // lblSubjectColon
            // 
            this.lblSubjectColon.AutoSize = true;
            this.lblSubjectColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSubjectColon.Location = new System.Drawing.Point(85, 88);
            this.lblSubjectColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubjectColon.Name = "lblSubjectColon";
            this.lblSubjectColon.Size = new System.Drawing.Size(10, 22);
            this.lblSubjectColon.TabIndex = 1;
            this.lblSubjectColon.Text = ":";
            // 
            // lblBccColon
            // 
            this.lblBccColon.AutoSize = true;
            this.lblBccColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblBccColon.Location = new System.Drawing.Point(85, 66);
            this.lblBccColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblBccColon.Name = "lblBccColon";
            this.lblBccColon.Size = new System.Drawing.Size(10, 22);
            this.lblBccColon.TabIndex = 1;
            this.lblBccColon.Text = ":";
            // 
            // lblCcColon
            // 
            this.lblCcColon.AutoSize = true;
            this.lblCcColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblCcColon.Location = new System.Drawing.Point(85, 44);
            this.lblCcColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblCcColon.Name = "lblCcColon";
            this.lblCcColon.Size = new System.Drawing.Size(10, 22);
            this.lblCcColon.TabIndex = 1;
            this.lblCcColon.Text = ":";
            // 
            // lblToColon
            // 
            this.lblToColon.AutoSize = true;
            this.lblToColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblToColon.Location = new System.Drawing.Point(85, 22);
            this.lblToColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblToColon.Name = "lblToColon";
            this.lblToColon.Size = new System.Drawing.Size(10, 22);
            this.lblToColon.TabIndex = 0;
            this.lblToColon.Text = ":";
            // 
            // lblFromColon
            // 
            this.lblFromColon.AutoSize = true;
            this.lblFromColon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblFromColon.Location = new System.Drawing.Point(85, 0);
            this.lblFromColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblFromColon.Name = "lblFromColon";
            this.lblFromColon.Size = new System.Drawing.Size(10, 22);
            this.lblFromColon.TabIndex = 1;
            this.lblFromColon.Text = ":";
            // 
            // lblAttachmentColon
            // 
            this.lblAttachmentColon.AutoSize = true;
            this.lblAttachmentColon.Location = new System.Drawing.Point(85, 110);
            this.lblAttachmentColon.Margin = new System.Windows.Forms.Padding(0);
            this.lblAttachmentColon.Name = "lblAttachmentColon";
            this.lblAttachmentColon.Size = new System.Drawing.Size(10, 13);
            this.lblAttachmentColon.TabIndex = 1;
            this.lblAttachmentColon.Text = ":";
            // 
            // flowLayout_AttachmentsList
            // 
            this.flowLayout_AttachmentsList.AutoScroll = true;
            this.flowLayout_AttachmentsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.tableLayout_Header.SetColumnSpan(this.flowLayout_AttachmentsList, 2);
            this.flowLayout_AttachmentsList.Controls.Add(this.toolStripAttachmentsList);
            this.flowLayout_AttachmentsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayout_AttachmentsList.Location = new System.Drawing.Point(95, 110);
            this.flowLayout_AttachmentsList.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayout_AttachmentsList.Name = "flowLayout_AttachmentsList";
            this.flowLayout_AttachmentsList.Size = new System.Drawing.Size(607, 29);
            this.flowLayout_AttachmentsList.TabIndex = 5;
            // 
            // toolStripAttachmentsList
            // 
            this.toolStripAttachmentsList.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.toolStripAttachmentsList.GripMargin = new System.Windows.Forms.Padding(0);
            this.toolStripAttachmentsList.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStripAttachmentsList.Location = new System.Drawing.Point(0, 0);
            this.toolStripAttachmentsList.Name = "toolStripAttachmentsList";
            this.toolStripAttachmentsList.Padding = new System.Windows.Forms.Padding(0);
            this.toolStripAttachmentsList.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStripAttachmentsList.Size = new System.Drawing.Size(0, 0);
            this.toolStripAttachmentsList.TabIndex = 0;
            this.toolStripAttachmentsList.Text = "toolStrip2";
            // 
            // pnlSubjectValue
            // 
            this.tableLayout_Header.SetColumnSpan(this.pnlSubjectValue, 2);
            this.pnlSubjectValue.Controls.Add(this.richSubjectValue);
            this.pnlSubjectValue.Controls.Add(this.txtSubj);
            this.pnlSubjectValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlSubjectValue.Location = new System.Drawing.Point(95, 88);
            this.pnlSubjectValue.Margin = new System.Windows.Forms.Padding(0);
            this.pnlSubjectValue.Name = "pnlSubjectValue";
            this.pnlSubjectValue.Size = new System.Drawing.Size(607, 22);
            this.pnlSubjectValue.TabIndex = 16;
            // 
            // richSubjectValue
            // 
            this.richSubjectValue.AutoSize = true;
            this.richSubjectValue.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.richSubjectValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richSubjectValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richSubjectValue.Location = new System.Drawing.Point(0, 0);
            this.richSubjectValue.Margin = new System.Windows.Forms.Padding(0);
            this.richSubjectValue.Name = "richSubjectValue";
            this.richSubjectValue.ReadOnly = true;
            this.richSubjectValue.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richSubjectValue.Size = new System.Drawing.Size(607, 22);
            this.richSubjectValue.TabIndex = 10;
            this.richSubjectValue.Text = "";
            this.richSubjectValue.Visible = false;
            // 
            // txtSubj
            // 
            this.txtSubj.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(218)))), ((int)(((byte)(255)))));
            this.txtSubj.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtSubj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtSubj.Location = new System.Drawing.Point(0, 0);
            this.txtSubj.Margin = new System.Windows.Forms.Padding(0);
            this.txtSubj.Name = "txtSubj";
            this.txtSubj.ReadOnly = true;
            this.txtSubj.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.txtSubj.Size = new System.Drawing.Size(607, 22);
            this.txtSubj.TabIndex = 9;
            this.txtSubj.Text = "";
            this.txtSubj.WordWrap = false;
            // 
            // pnlBodyContents
            // 
            this.pnlBodyContents.BackColor = System.Drawing.SystemColors.Window;
            this.pnlBodyContents.Controls.Add(this.pnlComboBoxAttachmentsList);
            this.pnlBodyContents.Controls.Add(this.webBrowser_Body);
            this.pnlBodyContents.Controls.Add(this.richTextBoxBody);
            this.pnlBodyContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBodyContents.Location = new System.Drawing.Point(1, 141);
            this.pnlBodyContents.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBodyContents.Name = "pnlBodyContents";
            this.pnlBodyContents.Size = new System.Drawing.Size(702, 217);
            this.pnlBodyContents.TabIndex = 2;
            // 
            // MailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.Controls.Add(this.tblMain);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "MailControl";
            this.Size = new System.Drawing.Size(704, 359);
            this.Load += new System.EventHandler(this.MailControl_Load);
            this.pnlComboBoxAttachmentsList.ResumeLayout(false);
            this.tblMain.ResumeLayout(false);
            this.tableLayout_Header.ResumeLayout(false);
            this.tableLayout_Header.PerformLayout();
            this.tableLayoutPanelDateTime.ResumeLayout(false);
            this.tableLayoutPanelDateTime.PerformLayout();
            this.flowLayout_AttachmentsList.ResumeLayout(false);
            this.flowLayout_AttachmentsList.PerformLayout();
            this.pnlSubjectValue.ResumeLayout(false);
            this.pnlSubjectValue.PerformLayout();
            this.pnlBodyContents.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}

/*
 * Shows one mail attachment in a fixed dialog, using an embedded web browser, an ActiveX document
 * framer or a PDF preview control. The constructor only stores the attachment name, file path,
 * preview mode and bytes, and AttachmentPreview_Load does the rest. Load first makes sure a "no
 * preview" image exists on disk. It shows that image and stops when there are no bytes or the
 * name's extension is not in MailControl's supported list; otherwise it routes by preview mode and
 * extension. In ActiveX mode, files with MSOffice extensions are matched against the installed
 * application generation, which is read from the registry App Paths keys into the static
 * OFFICEINSTALLED. MessageClass.obj_isCopyDone is cleared by showProcess and set again whenever
 * Load finishes.
 */
using System.IO;
using System.Diagnostics;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelriVel.UI.MailPreview.Forms
{
    internal partial class AttachmentPreview : System.Windows.Forms.Form
    {
        /// <summary>
        /// Only stores state and extends the caption, so a name of "report.pdf" gives "Attachment
        /// Preview(report.pdf)". All choice of preview control is deferred to
        /// AttachmentPreview_Load, which reads these fields.
        /// </summary>
        public AttachmentPreview(String SelectedAttachmentName, String AttachmentPath, MailControl.PreviewAttachmentInControl prevAttachInControl, byte[] p_objAttachmentByteArray)
        {
            try
            {
                // A failure while building the designer controls is swallowed here so the fields
                // below are still set; Load then works with whatever controls were created.
                try
                {
                    InitializeComponent();
                }
                catch { }
                this.Text = this.Text + "(" + SelectedAttachmentName + ")";
                m_prevAttachInControl = prevAttachInControl;
                m_AttachmentPath = AttachmentPath;
                m_strAttchmentName = SelectedAttachmentName;
                // The form keeps a reference to the caller's array. Load tests it for null to
                // decide whether any preview is tried, and the PDF path passes it on to the
                // preview control.
                m_objAttachmentByteArray = p_objAttachmentByteArray;
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, CLASS_NAME, ex);
            }
            finally
            {
                // Nulls only the parameter's local reference; the field assigned above still
                // points to the same array.
                p_objAttachmentByteArray = null;
            }
        }



        /// <summary>
        /// Replaces every character that Path.GetInvalidFileNameChars reports with '_' and keeps at
        /// most the first 250 characters, so "a:b?.txt" becomes "a_b_.txt". A null input makes
        /// Replace throw; that is swallowed and null is returned unchanged.
        /// </summary>
        public String RemoveInvalidCharsFromFileName(String filename)
        {
            String ret = filename;
            try
            {
                char[] invalidFileNameChars = Path.GetInvalidFileNameChars();
                foreach (Char c in invalidFileNameChars)
                {
                    ret = ret.Replace(c, '_');
                }
                // Truncation keeps the start of the name, so a very long name loses its tail,
                // extension included.
                if (ret.Length > 250)
                {
                    ret = ret.Substring(0, 250);
                }
            }
            catch (Exception) { }  
            return ret;
        }


        /// <summary>
        /// Runs regsvr32.exe with /s and the quoted path, hidden and with output redirected, and
        /// blocks the calling thread until it exits. Any failure is swallowed, so the caller gets
        /// no sign of success or failure.
        /// </summary>
        internal void Registar_Dlls(string filePath)
        {
            try
            {
                string command = "/s \"" + filePath + "\"";
                Process regsvr32_process = new Process();
                regsvr32_process.StartInfo.FileName = "regsvr32.exe";
                regsvr32_process.StartInfo.Arguments = command;
                regsvr32_process.StartInfo.UseShellExecute = false;
                regsvr32_process.StartInfo.CreateNoWindow = true;
                regsvr32_process.StartInfo.RedirectStandardOutput = true;
                regsvr32_process.Start();
                regsvr32_process.WaitForExit();
                regsvr32_process.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Works in three stages. It bails out with the no-preview image, then picks a control by
        /// m_prevAttachInControl, and in ActiveX mode picks further by extension and installed
        /// version. The finally block runs on every exit, including both early returns.
        /// </summary>
        private void AttachmentPreview_Load(object sender, EventArgs e)
        {
            string _byteAttachmetArr = null;
            try
            {
                {
                    try
                    {
                        // Writes the no-preview gif beside the executable before either early
                        // return below needs an image file.
                        CreateNOpreviewAvailable();
                        // Without bytes nothing is previewed: the panel's children are removed and
                        // the image is stretched over the panel instead.
                        if (m_objAttachmentByteArray == null)
                        {
                            pnlBack.Controls.Clear();
                            pnlBack.BackgroundImage = System.Drawing.Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            pnlBack.BackColor = System.Drawing.Color.White;
                            pnlBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                            pnlBack.Visible = true;
                            return;
                        }

                        // The cleaned name drives the supported-extension test below. The MSOffice
                        // checks further down read the extension of m_AttachmentPath instead, so
                        // the two tests can disagree.
                        m_strAttchmentName = RemoveInvalidCharsFromFileName(m_strAttchmentName);

                        String strFilePath = "";
                        strFilePath = m_strAttchmentName;
                        
                        // Keeps the last dot and everything after it, so "report.final.PDF" gives
                        // ".PDF"; a name without any dot is compared whole.
                        if (strFilePath.Contains("."))
                        {
                            strFilePath = strFilePath.Substring(strFilePath.LastIndexOf('.'));
                        }
                        else
                        {
                            strFilePath = m_strAttchmentName;
                        }
                        _byteAttachmetArr = strFilePath;
                        // The test value is upper-cased, so MailControl.m_objSupportedExtention
                        // must hold forms such as ".PDF" to match. Any other extension gets the
                        // no-preview image and returns.
                        if (!(MailControl.m_objSupportedExtention.Contains(_byteAttachmetArr.ToUpper())))
                        {
                            pnlBack.Controls.Clear();
                            pnlBack.BackgroundImage = System.Drawing.Image.FromFile(MessageClass.str_Image_NoPreviewAvailableFilePath);
                            pnlBack.BackColor = System.Drawing.Color.White;
                            pnlBack.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
                            pnlBack.Visible = true;
                            return;
                        }
                       
                    }
                    catch (Exception ex)
                    {
                        // A failure in this block is only logged; execution continues with the
                        // mode choice below.
                        MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                    }
                }
                if (m_prevAttachInControl == MailControl.PreviewAttachmentInControl.InternetExplorer)
                {
                   
                    // Removing before adding leaves exactly one DocumentCompleted subscription if
                    // Load runs more than once, because delegate removal matches on method and
                    // target.
                    this.webBrowser_AttachmentPreview.DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(webBrowser_AttachmentPreview_DocumentCompleted);
                    this.webBrowser_AttachmentPreview.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_AttachmentPreview_DocumentCompleted);

                    // In InternetExplorer mode the file path is loaded directly, with no routing
                    // by extension.
                    webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);

                }
                else if (m_prevAttachInControl == MailControl.PreviewAttachmentInControl.ActivexControl)
                {
                    string strdsoframer = string.Empty;
                    strdsoframer = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    strdsoframer = strdsoframer.Trim();
                    strdsoframer = strdsoframer + "\\dsoframer.ocx";

                    // The browser and the framer share pnlBack with fill docking. The browser was
                    // added first and sits on top, so hiding it lets the framer show.
                    webBrowser_AttachmentPreview.Visible = false;
                    // The framer shows its toolbars but no menu bar, title bar or menu shortcuts.
                    axFramerControl1.Menubar = false;
                    axFramerControl1.MenuAccelerators = false;
                    axFramerControl1.Toolbars = true;
                    axFramerControl1.Titlebar = false;

                    // Only the 22 extensions listed in IsFileOfTypeMSOffice take this branch;
                    // every other file goes to the PDF or browser path further down.
                    bool isMSOfficeDoc = IsFileOfTypeMSOffice(m_AttachmentPath);
                    if (isMSOfficeDoc)
                    {
                        bool word2007orabove__installed = false;
                        bool excel2007orabove_installed = false;
                        bool powerpoint2007orabove_installed = false;
                        // Each call reports one application's installed generation or NONE. The
                        // result goes into a static field, so every instance sees the values from
                        // the most recent load.
                        OFFICEINSTALLED = new OfficeComponentVersion(GetOfficeComponentPath(OfficeComponent.WORD2003ORBELOW),
                                 GetOfficeComponentPath(OfficeComponent.EXCEL2003ORBELOW), GetOfficeComponentPath(OfficeComponent.PPT2003ORBELOW));

                        // Both extension sets hold the same 22 entries, so null here comes only
                        // from a lookup that threw or missed; it leads to the browser branch at
                        // the end.
                        MSOfficeFileDetails objFileDetails = GetMSOfficeFileVersionAndType(m_AttachmentPath);

                        if (objFileDetails != null)
                        {
                            try
                            {
                                // A failure while setting the activation policy is ignored so that
                                // the document is still opened.
                                axFramerControl1.ActivationPolicy = DSOFramer.dsoActivationPolicy.dsoKeepUIActiveOnAppDeactive;
                            }
                            catch (Exception) { }
                            // The Word, Excel and Powerpoint branches follow one pattern. With no
                            // installed application, the browser loads the file. A newer-format
                            // file opens in the framer only when the newer generation is
                            // installed; otherwise the browser shows the no-preview image. An
                            // older-format file opens in the framer either way.
                            if (objFileDetails.FileType == MSOfficeFileType.Word)
                            {
                                if (OFFICEINSTALLED.word != OfficeComponent.NONE)
                                {
                                    // Only the 2007-or-above value sets the flag; WORD2003ORBELOW
                                    // leaves it false.
                                    switch (OFFICEINSTALLED.word)
                                    {
                                        case OfficeComponent.WORD2007ORABOVE: word2007orabove__installed = true;
                                            break;

                                    }

                                    if (objFileDetails.OfficeVersion == OfficeComponent.WORD2007ORABOVE)
                                    {
                                        if (word2007orabove__installed)
                                        {
                                            // Disabling pnlBack after opening also disables its
                                            // child controls, so the framed document receives no
                                            // mouse or keyboard input.
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Visible = false;
                                            webBrowser_AttachmentPreview.Visible = true;
                                            // The no-preview image file is loaded as a browser
                                            // page in place of the document.
                                            webBrowser_AttachmentPreview.Navigate(MessageClass.str_Image_NoPreviewAvailableFilePath);
                                        }
                                    }
                                    else if (objFileDetails.OfficeVersion == OfficeComponent.WORD2003ORBELOW)
                                    {
                                        if (word2007orabove__installed)
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                    }

                                }
                                else
                                {
                                    // No Word install was found in either registry hive, so the
                                    // browser is given the file path instead.
                                    axFramerControl1.Visible = false;
                                    webBrowser_AttachmentPreview.Visible = true;
                                    webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);
                                }
                            }
                            else if (objFileDetails.FileType == MSOfficeFileType.Excel)
                            {
                                if (OFFICEINSTALLED.excel != OfficeComponent.NONE)
                                {
                                    // Same rule as for Word: only EXCEL2007ORABOVE sets the flag.
                                    switch (OFFICEINSTALLED.excel)
                                    {
                                        case OfficeComponent.EXCEL2007ORABOVE: excel2007orabove_installed = true;
                                            break;

                                    }

                                    if (objFileDetails.OfficeVersion == OfficeComponent.EXCEL2007ORABOVE)
                                    {
                                        if (excel2007orabove_installed)
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Visible = false;
                                            webBrowser_AttachmentPreview.Visible = true;
                                            webBrowser_AttachmentPreview.Navigate(MessageClass.str_Image_NoPreviewAvailableFilePath);
                                        }
                                    }
                                    else if (objFileDetails.OfficeVersion == OfficeComponent.EXCEL2003ORBELOW)
                                    {
                                        if (excel2007orabove_installed)
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                    }

                                }
                                else
                                {
                                    // No Excel install was found, so the browser loads the file.
                                    axFramerControl1.Visible = false;
                                    webBrowser_AttachmentPreview.Visible = true;
                                    webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);
                                }


                            }
                            else if (objFileDetails.FileType == MSOfficeFileType.Powerpoint)
                            {
                                if (OFFICEINSTALLED.ppt != OfficeComponent.NONE)
                                {
                                    // Same rule again: only PPT2007ORABOVE sets the flag.
                                    switch (OFFICEINSTALLED.ppt)
                                    {
                                        case OfficeComponent.PPT2007ORABOVE: powerpoint2007orabove_installed = true;
                                            break;

                                    }

                                    if (objFileDetails.OfficeVersion == OfficeComponent.PPT2007ORABOVE)
                                    {
                                        if (powerpoint2007orabove_installed)
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Visible = false;
                                            webBrowser_AttachmentPreview.Visible = true;
                                            webBrowser_AttachmentPreview.Navigate(MessageClass.str_Image_NoPreviewAvailableFilePath);
                                        }
                                    }
                                    else if (objFileDetails.OfficeVersion == OfficeComponent.PPT2003ORBELOW)
                                    {
                                        if (powerpoint2007orabove_installed)
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                        else
                                        {
                                            axFramerControl1.Open(m_AttachmentPath);

                                            this.pnlBack.Enabled = false;
                                        }
                                    }

                                }
                                else
                                {
                                    // No Powerpoint install was found, so the browser loads the
                                    // file.
                                    axFramerControl1.Visible = false;
                                    webBrowser_AttachmentPreview.Visible = true;
                                    webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);
                                }
                            }
                        }
                        else
                        {
                            // Reached when the extension table gave no entry; the browser loads
                            // the file path.
                            axFramerControl1.Visible = false;
                            webBrowser_AttachmentPreview.Visible = true;
                            webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);
                        }
                    }
                    else
                    {
                        // The comparison is case-insensitive, so ".PDF" and ".pdf" both take the
                        // PDF path.
                        if (_byteAttachmetArr.ToLower().Equals(".pdf"))
                        {
                            try
                            {
                                // Clearing takes the browser and the framer out of the panel
                                // before the PDF control is added.
                                pnlBack.Controls.Clear();
                                // The PDF control is created once per form and kept in
                                // m_objPdfPreviewControl for later loads.
                                if (m_objPdfPreviewControl == null)
                                {
                                    m_objPdfPreviewControl = new MailExaminer.UserControls.SysPDFPreview();
                                    pnlBack.Controls.Add(m_objPdfPreviewControl);
                                    webBrowser_AttachmentPreview.Visible = false;
                                    axFramerControl1.Visible = false;
                                    m_objPdfPreviewControl.Visible = true;
                                }
                                if (webBrowser_AttachmentPreview != null)
                                {
                                    webBrowser_AttachmentPreview.Visible = false;
                                }
                                if (this.axFramerControl1 != null)
                                {
                                    this.axFramerControl1.Visible = false;
                                }
                                m_objPdfPreviewControl.Visible = true;
                                pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
                                m_objPdfPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
                                // The control receives the file path, MailControl's preview folder
                                // and the attachment bytes held since construction.
                                m_objPdfPreviewControl.FullPath = m_AttachmentPath;
                                m_objPdfPreviewControl.PreviewFolderPath = MailControl.m_strPreViewFolderPath;
                                m_objPdfPreviewControl.FileByteArray = m_objAttachmentByteArray;
                            }
                            catch (Exception ex)
                            {
                                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Non-PDF files that are not MSOffice types land here in ActiveX
                                // mode and are shown in the browser.
                                if (m_objPdfPreviewControl != null)
                                {
                                    m_objPdfPreviewControl.Visible = false;

                                }
                                if (this.axFramerControl1 != null)
                                {
                                    // The framer is removed from the panel so that only the
                                    // browser fills it.
                                    pnlBack.Controls.Remove(this.axFramerControl1);
                                    this.axFramerControl1.Visible = false;
                                }
                                webBrowser_AttachmentPreview.Visible = true;
                                webBrowser_AttachmentPreview.Dock = System.Windows.Forms.DockStyle.Fill;
                                // Script errors raised by the loaded file are kept from showing
                                // dialogs.
                                webBrowser_AttachmentPreview.ScriptErrorsSuppressed = true;
                                // This handler detaches itself after its first call, so each such
                                // load adds one refresh for one navigation.
                                webBrowser_AttachmentPreview.Navigated += new WebBrowserNavigatedEventHandler(m_objBrowser_Navigated);
                                webBrowser_AttachmentPreview.Navigate(m_AttachmentPath);

                            }
                            catch (Exception ex)
                            {
                                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                MessageClass.m_objLogFile.LogError(CLASS_NAME, "AttachmentPreview_Load", ex);
            }
            finally
            {
                // Set on every exit from Load, early returns and logged failures included;
                // showProcess is what sets it back to false.
                MessageClass.obj_isCopyDone = true;
            }
        }


        /// <summary>
        /// Re-enables the whole form once the browser finishes a document in InternetExplorer mode.
        /// </summary>
        private void webBrowser_AttachmentPreview_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.Enabled = true;
        }

        private void m_objBrowser_Navigated(object sender, System.Windows.Forms.WebBrowserNavigatedEventArgs e)
        {
            // Refreshes once after the first navigation, then detaches. The new delegate compares
            // equal to the one added in Load, because both wrap this method on this form.
            webBrowser_AttachmentPreview.Refresh();
            webBrowser_AttachmentPreview.Navigated -= new WebBrowserNavigatedEventHandler(m_objBrowser_Navigated);
        }

        /// <summary>
        /// Writes MessageClass.NoPreviewAvailableBytes to NoPreviewAvailable.gif beside the
        /// executing assembly, but only when that file does not exist yet, so later calls leave it
        /// untouched. A null byte source throws at Length and is logged.
        /// </summary>
        public void CreateNOpreviewAvailable()
        {
            byte[] objBytes = null;
            try
            {
                objBytes = MessageClass.NoPreviewAvailableBytes;
                if (!File.Exists(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\NoPreviewAvailable.gif"))
                {
                    FileStream fs = new FileStream(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\NoPreviewAvailable.gif", FileMode.Create);
                    fs.Write(objBytes, 0, objBytes.Length);
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "CreateNOpreviewAvailable", ex);
            }
            finally { objBytes = null; }
        }
        /// <summary>
        /// Clears the shared copy flag, which AttachmentPreview_Load sets back to true when it
        /// finishes.
        /// </summary>
        internal void showProcess()
        {
            try
            {
                MessageClass.obj_isCopyDone = false;
            }
            catch (Exception ex)
            {

                MessageClass.m_objLogFile.LogError(CLASS_NAME, "showProcess", ex);
            }
        }


        /// <summary>
        /// Pairs an extension with its document type and format generation. The only constructor
        /// overwrites the EXCEL2007ORABOVE default, so that default never survives.
        /// </summary>
        internal class MSOfficeFileDetails
        {
            internal string extension = string.Empty;
            internal MSOfficeFileType FileType;
            internal OfficeComponent OfficeVersion = OfficeComponent.EXCEL2007ORABOVE;

            internal MSOfficeFileDetails(string ext, MSOfficeFileType filetype, OfficeComponent officeVer)
            {
                extension = ext;
                FileType = filetype;
                OfficeVersion = officeVer;
            }
        }

        /// <summary>
        /// Document family that selects which installed-application value in OFFICEINSTALLED Load
        /// compares against.
        /// </summary>
        internal enum MSOfficeFileType
        {
            Word,
            Powerpoint,
            Excel

        }

        /// <summary>
        /// Installed generation per application. Each field holds NONE, the 2003-or-below value or
        /// the 2007-or-above value for its application, as returned by GetOfficeComponentPath.
        /// </summary>
        internal class OfficeComponentVersion
        {
            internal OfficeComponent
                        word;
            internal OfficeComponent excel;
            internal OfficeComponent ppt;
            internal OfficeComponentVersion(OfficeComponent word, OfficeComponent excel, OfficeComponent ppt)
            {
                this.word = word;
                this.excel = excel;
                this.ppt = ppt;
            }
        }

        /// <summary>
        /// NONE means no install was found. Each application has an older and a newer value, used
        /// both for file formats and for installed versions.
        /// </summary>
        internal enum OfficeComponent
        {
            NONE,
            WORD2003ORBELOW,
            WORD2007ORABOVE,
            EXCEL2003ORBELOW,
            EXCEL2007ORABOVE,
            PPT2003ORBELOW,
            PPT2007ORABOVE
        }

        /// <summary>
        /// Builds a fresh table of 22 lower-case extensions on every call and returns the entry for
        /// the path's extension, or null. For example, "C:\tmp\Sheet.XLSX" gives ".XLSX", trimmed
        /// to "XLSX" and looked up as "xlsx", which yields Excel with EXCEL2007ORABOVE.
        /// </summary>
        private MSOfficeFileDetails GetMSOfficeFileVersionAndType(string FilePath)
        {
            Dictionary<string, MSOfficeFileDetails> MSOfficeFileExtensions = new Dictionary<string, MSOfficeFileDetails>();
            MSOfficeFileDetails objFileDetails = null;
            try
            {
                #region Word
                MSOfficeFileExtensions.Add("docx", new MSOfficeFileDetails("docx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                MSOfficeFileExtensions.Add("docm", new MSOfficeFileDetails("docm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                MSOfficeFileExtensions.Add("dotx", new MSOfficeFileDetails("dotx", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                MSOfficeFileExtensions.Add("dotm", new MSOfficeFileDetails("dotm", MSOfficeFileType.Word, OfficeComponent.WORD2007ORABOVE));
                #endregion

                #region Excel
                MSOfficeFileExtensions.Add("xlsx", new MSOfficeFileDetails("xlsx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xlsm", new MSOfficeFileDetails("xlsm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xltx", new MSOfficeFileDetails("xltx", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xltm", new MSOfficeFileDetails("xltm", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xlsb", new MSOfficeFileDetails("xlsb", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xlam", new MSOfficeFileDetails("xlam", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                MSOfficeFileExtensions.Add("xll", new MSOfficeFileDetails("xll", MSOfficeFileType.Excel, OfficeComponent.EXCEL2007ORABOVE));
                #endregion

                #region Powerpoint
                MSOfficeFileExtensions.Add("pptx", new MSOfficeFileDetails("pptx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("pptm", new MSOfficeFileDetails("pptm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("potx", new MSOfficeFileDetails("potx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("potm", new MSOfficeFileDetails("potm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("ppam", new MSOfficeFileDetails("ppam", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("ppsx", new MSOfficeFileDetails("ppsx", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                MSOfficeFileExtensions.Add("ppsm", new MSOfficeFileDetails("ppsm", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2007ORABOVE));
                #endregion

                #region Word 2003 and below
                MSOfficeFileExtensions.Add("doc", new MSOfficeFileDetails("doc", MSOfficeFileType.Word, OfficeComponent.WORD2003ORBELOW));
                #endregion

                #region PPT 2003 and below
                MSOfficeFileExtensions.Add("ppt", new MSOfficeFileDetails("ppt", MSOfficeFileType.Powerpoint, OfficeComponent.PPT2003ORBELOW));
                #endregion

                #region Excel 2003 and below
                // csv is grouped with the older Excel format, so in Load it opens in the framer
                // whenever any Excel install is found.
                MSOfficeFileExtensions.Add("csv", new MSOfficeFileDetails("csv", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                MSOfficeFileExtensions.Add("xls", new MSOfficeFileDetails("xls", MSOfficeFileType.Excel, OfficeComponent.EXCEL2003ORBELOW));
                #endregion
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            try
            {
                // A missing path or extension is thrown only to reach the catch below, which logs
                // it and lets null be returned.
                if (string.IsNullOrEmpty(FilePath)) { throw new Exception("File Path is null."); }
                string extension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(extension)) { throw new Exception("Invalid File. File does not have any extension"); }
                extension = extension.TrimStart(new char[] { '.' });
                // Keys are stored in lower case, so the extension is lowered before both the test
                // and the read.
                if (MSOfficeFileExtensions.ContainsKey(extension.ToLower()))
                {
                    objFileDetails = MSOfficeFileExtensions[extension.ToLower()];
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "isMSOfficeFileOfVersion2007", ex);
            }
            return objFileDetails;
        }


        /// <summary>
        /// Does a linear, case-insensitive match of the path's extension against the same 22
        /// extensions as the table above. A missing path or extension is logged and gives false.
        /// </summary>
        private bool IsFileOfTypeMSOffice(string FilePath)
        {
            bool IsFileOfTypeMSOffice = false;
            string[] MSOfficeExtensions = new string[]
                {
                    "docx",
                    "docm",
                    "dotx",
                    "dotm",
                    "xlsx",
                    "xlsm",
                    "xltx",
                    "xltm",
                    "xlsb",
                    "xlam",
                    "xll",
                    "pptx",
                    "pptm",
                    "potx",
                    "potm",
                    "ppam",
                    "ppsx",
                    "ppsm",
                    "doc",
                    "ppt",
                    "csv",
                    "xls" };
            try
            {
                if (string.IsNullOrEmpty(FilePath)) { throw new Exception("File Path is null."); }
                string extension = Path.GetExtension(FilePath);
                if (string.IsNullOrEmpty(extension)) { throw new Exception("Invalid File. File does not have any extension"); }
                extension = extension.TrimStart(new char[] { '.' });
                for (int i = 0; i < MSOfficeExtensions.Length; i++)
                {
                    try
                    {
                        if (MSOfficeExtensions[i] != "" && MSOfficeExtensions[i].ToLower() == extension.ToLower())
                        {
                            IsFileOfTypeMSOffice = true;
                            break;
                        }
                    }
                    catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex); }
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "IsFileOfTypeMSOffice", ex);
            }
            return IsFileOfTypeMSOffice;
        }

        /// <summary>
        /// Returns the installed generation for the application tied to the given 2003-or-below
        /// value. It reads the App Paths entry's Path value, first under the current user and then
        /// under the local machine, and classifies the last folder. Any other input leaves the
        /// application name empty, and the final switch then returns NONE.
        /// </summary>
        private OfficeComponent GetOfficeComponentPath(OfficeComponent p_officeComponent)
        {
            string path = string.Empty;
            string applicationName = string.Empty;
            Microsoft.Win32.RegistryKey key;

            try
            {
                switch (p_officeComponent)
                {
                    case OfficeComponent.WORD2003ORBELOW:
                        applicationName = "winword.exe";
                        break;
                    case OfficeComponent.EXCEL2003ORBELOW:
                        applicationName = "excel.exe";
                        break;
                    case OfficeComponent.PPT2003ORBELOW:
                        applicationName = "powerpnt.exe";
                        break;
                }
                key = Microsoft.Win32.Registry.CurrentUser;
                try
                {
                    // A key without a Path value makes ToString throw; that is logged and path
                    // stays empty, so the machine-wide hive is tried next.
                    key = key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + applicationName, false);
                    if (key != null)
                    {
                        path = key.GetValue("Path").ToString();
                    }
                }
                catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                key = Microsoft.Win32.Registry.LocalMachine;
                if (string.IsNullOrEmpty(path))
                {
                    try
                    {
                        key = key.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\App Paths\\" + applicationName, false);
                        if (key != null)
                        {
                            path = key.GetValue("Path").ToString();
                        }
                    }
                    catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                }
                if (key != null)
                {
                    key.Close();
                }
            }
            catch (Exception ex)
            {
                MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); return OfficeComponent.NONE;
            }

            if (!string.IsNullOrEmpty(path))
            {
                string versionInfo = string.Empty;
                int versionFound = 0;
                // The version comes from the last folder of the path. "C:\Apps\Office15\" is
                // trimmed to "C:\Apps\Office15", whose last segment "Office15" gives the last two
                // characters "15", so 15.
                path = path.TrimEnd(new char[] { '\\' });
                if (path.LastIndexOf('\\') != -1)
                {
                    versionInfo = path.Substring(path.LastIndexOf('\\'));
                    versionInfo = versionInfo.Trim(new char[] { '\\' });
                    // A last folder named OFFICE, in any case, is treated as 11. That is below the
                    // threshold of 12, so it maps to the older value.
                    if (versionInfo.ToUpper() == "OFFICE")
                    {
                        versionInfo = "11";
                    }
                    try
                    {
                        // A one-character segment leaves versionFound at 0. Two non-digit
                        // characters, as "bin" giving "in", make Convert throw; that is logged and
                        // also leaves 0. Both cases map to the 2003-or-below value.
                        if (versionInfo.Length >= 2)
                        {
                            versionInfo = versionInfo.Substring(versionInfo.Length - 2);
                            versionFound = Convert.ToInt32(versionInfo);
                        }
                    }
                    catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "GetOfficeComponentPath", ex); }
                    switch (p_officeComponent)
                    {
                        case OfficeComponent.WORD2003ORBELOW:
                            // 12 or higher maps to the newer value. A path with no backslash skips
                            // this switch and returns NONE.
                            if (versionFound >= 12) { return OfficeComponent.WORD2007ORABOVE; }
                            else { return OfficeComponent.WORD2003ORBELOW; }
                        case OfficeComponent.EXCEL2003ORBELOW:
                            if (versionFound >= 12) { return OfficeComponent.EXCEL2007ORABOVE; }
                            else { return OfficeComponent.EXCEL2003ORBELOW; }
                        case OfficeComponent.PPT2003ORBELOW:
                            if (versionFound >= 12) { return OfficeComponent.PPT2007ORABOVE; }
                            else { return OfficeComponent.PPT2003ORBELOW; }
                    }

                }
            }
            return OfficeComponent.NONE;
        }
        /// <summary>
        /// Swaps browser error pages for the no-preview image. A navigation whose URL starts with
        /// either ieframe.dll resource prefix is cancelled and the browser is sent to the image
        /// path instead; a null Url throws and is logged.
        /// </summary>
        private void webBrowser_AttachmentPreview_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            try
            {
                string navigateToUrl = e.Url.ToString();
                if (navigateToUrl.StartsWith("res://ieframe.dll/navcancl.htm") || navigateToUrl.StartsWith("res://ieframe.dll/dnserror"))
                {
                    e.Cancel = true;
                    webBrowser_AttachmentPreview.Navigate(MessageClass.str_Image_NoPreviewAvailableFilePath);
                }
            }
            catch (Exception ex) { MessageClass.m_objLogFile.LogError(CLASS_NAME, "webBrowser_AttachmentPreview_Navigating", ex); }
        }
    }
}

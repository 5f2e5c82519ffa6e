using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Reflection;
using Logger;
using PDFView;
namespace MailExaminer.UserControls
{
    public partial class SysPDFPreview : UserControl
    {

        #region Constants
        /// <summary>
        /// Specifies the name of the class being used to log the exceptions
        /// </summary>
        public const String CLASSNAME = "SysPDFPreview";
        #endregion

        #region Delegates

        /// <summary>
        ///  this delegate method will call the when thr page to be view is changed
        /// </summary>
        /// <param name="pageToBeViewed">specifies the page number which is the number of the next or the prvious page which user wants to view</param>
        /// <param name="p_PdffileByteArray">gives the byte array of the pdf file to the pdf view</param>
        public delegate void dViewPageChanged(int pageToBeViewed, Byte[] p_PdffileByteArray);

        /// <summary>
        /// This is used when the file is being laoded , the file is loaded in the backround and this below methods will load the file to the control in the mullti threa model
        /// </summary>
        /// <param name="p_strCompleteFilePath">fulll file path to be displayed on the pdf preview</param>
        public delegate void dLoadFileForPreviewInBGWorker(String p_strCompleteFilePath);
        #endregion

        #region Events

        /// <summary>
        /// This event is raised when the page of the pdf file is changed.
        /// </summary>
        public event dViewPageChanged eViewPageChanged;
        #endregion

        #region Global Vairables

        /// <summary>
        /// Generic logger classs
        /// </summary>
        public static ExceptionLogger m_objLogger = new ExceptionLogger("");

        /// <summary>
        /// stores the current page of the pdf file
        /// </summary>
        int m_intcuurentViwedPage;

        /// <summary>
        /// storesthe count of the pages of the current pdf file
        /// </summary>
        int m_NumberOfPages;

        /// <summary>
        /// Gets and sets the full file path of the pdf file
        /// </summary>
        public String FullPath
        {
            get
            {
                return m_strFullPdfPath;
            }
            set
            {
                m_strFullPdfPath = value;
            }
        }

        /// <summary>
        /// stores the full path of the pdf file
        /// </summary>
        String m_strFullPdfPath;

        /// <summary>
        /// Stores the current pdf file byte array
        /// </summary>
        byte[] m_byteArrayOfPDFFile;


        /// <summary>
        /// stores the full path to the preview file
        /// </summary>
        string m_strPreviewFilePath;

        /// <summary>
        /// stores the preview image of the pdf file
        /// </summary>
        Image image;
       
        /// <summary>
        /// Pdf control to view the page
        /// </summary>
        PDFView.PDFViewer m_objPdfViewer;

        /// <summary>
        /// stores the current file path
        /// </summary>
        String filePath;

        /// <summary>
        /// the name of the file to be viewed
        /// </summary>
        String  filename;

        /// <summary>
        /// stores the path of the current viewed paege folder
        /// </summary>
        String m_strPreviewFolderPath;
        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets the page to be viewed
        /// </summary>
        public int CurrentViewedPage
        {
            get
            {
                return m_intcuurentViwedPage;
            }

            set
            {
                m_intcuurentViwedPage = value;
            }
        }

        /// <summary>
        /// Specifies the path of the folder  created under temp folder containing the preview file.
        /// </summary>
        public String PreviewFolderPath
        {
            get
            {
                return m_strPreviewFolderPath;
            }

            set
            {
                m_strPreviewFolderPath = value;
            }
        }

        /// <summary>
        /// gets and sets the complete path of the preview file
        /// </summary>
        public String PreviewFilePath
        {
            get
            {
                return m_strPreviewFilePath;
            }

            set
            {
                m_strPreviewFilePath = value;
            }
        }

        /// <summary>
        /// Gets the number of pages of the current pdf file
        /// </summary>
        public int NumberOfPages
        {
            get
            {
                return m_NumberOfPages;
            }
            set
            {
                m_NumberOfPages = value;
            }
        }
        
        /// <summary>
        /// Gets and sets the byte array of the pdf file being selectecd
        /// </summary>
        public Byte[] FileByteArray
        {
            get
            {
                return m_byteArrayOfPDFFile;
            }
            set
            {
                m_byteArrayOfPDFFile = value;
                // Assigning this property rebuilds the viewer and renders m_intcuurentViwedPage
                // right away, so CurrentViewedPage, FullPath and PreviewFolderPath need to be set
                // before it.
                initWebBrowser();
            }
        }

        #endregion
      
        #region Constructor

        /// <summary>
        /// Constructor to intialize the control
        /// </summary>
        public SysPDFPreview()
        {
            m_intcuurentViwedPage = 1;
            m_strFullPdfPath = String.Empty;
            m_strPreviewFilePath = String.Empty;

            try
            {
                InitializeComponent();
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, CLASSNAME, exp.Message + "\n" + exp.StackTrace);
            }
        }

        /// <summary>
        /// Constructor being used to initiate the pdf preview control 
        /// </summary>
        /// <param name="p_strFullPathOfPdf">full path to the pdf file</param>
        public SysPDFPreview(String p_strFullPathOfPdf)
        {
            m_intcuurentViwedPage = 1;
            m_strFullPdfPath = String.Empty;
            m_strPreviewFilePath = String.Empty;

            try
            {
                InitializeComponent();
                // With m_byteArrayOfPDFFile still null at this point, this shows the no-preview
                // image and leaves m_objPdfViewer null.
                initWebBrowser();
                LoadFirstPage(p_strFullPathOfPdf);
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, CLASSNAME, exp.Message + "\n" + exp.StackTrace);
            }
        }



        #endregion

        #region Methods
        /// <summary>
        /// This event is being raised when the next and the previous page is changed of the selected pdf file
        /// </summary>
        /// <param name="pageToBeViewed">page which is being viewd</param>
        /// <param name="p_PDFbyteArray">byte array of the file</param>
        private void SysPDFPreview_eViewPageChanged(int pageToBeViewed, byte[] p_PDFbyteArray)
        {
            try
            {
                string a = null;
                if (p_PDFbyteArray != null)
                {
                    // The handler renders only when bytes are present. The variable a only
                    // receives the preview file path, which nothing here reads afterwards.
                    ReadPdfFileInToMemoryStream(ref a, p_PDFbyteArray);
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "SysPDFPreview_eViewPageChanged", exp.Message + "\n" + exp.StackTrace);
            }
        }
        /// <summary>
        /// Initialize the pdf preview control 
        /// </summary>
        public void initWebBrowser()
        {
            
            try
            {
                m_objPdfViewer = null;

                if (null != m_byteArrayOfPDFFile)
                {

                    // A new viewer replaces the old one in panel2 on every non-null assignment.
                    // The old viewer is cleared from the panel but is not disposed here.
                    m_objPdfViewer = null;
                    m_objPdfViewer = new PDFViewer();
                    panel2.Controls.Clear();
                    panel2.Controls.Add(m_objPdfViewer);
                    m_objPdfViewer.Visible = true;
                    m_objPdfViewer.Dock = DockStyle.Fill;
                    // The handler is removed before it is added, so calling this again, once per
                    // FileByteArray assignment, keeps a single subscription instead of rendering
                    // each page several times.
                    eViewPageChanged -= new dViewPageChanged(SysPDFPreview_eViewPageChanged);
                    eViewPageChanged += new dViewPageChanged(SysPDFPreview_eViewPageChanged);
                    // The page argument is ignored by the handler, and rendering uses
                    // m_intcuurentViwedPage. Loading a new byte array therefore keeps the page
                    // number from the previous file.
                    this.SysPDFPreview_eViewPageChanged(1, m_byteArrayOfPDFFile);
                }
                else
                {
                    panel2.Controls.Clear();
                    // With no bytes, the panel shows the image from the Images folder beside the
                    // executing assembly. If that file is missing, FromFile throws and the error
                    // is logged. m_objPdfViewer stays null.
                    panel2.BackgroundImage = Image.FromFile(
                        Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\NoPreviewAvailable.gif");
                    return;
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "initWebBrowser", exp.Message + "\n" + exp.StackTrace);
            }
        }
      
        /// <summary>
        /// Loads the very first page 
        /// </summary>
        /// <param name="p_strFullPdfPath">full path of the pdf file to be loaded</param>
        public void LoadFirstPage(String p_strFullPdfPath)
        {
            String strFilePath = string.Empty;
           
            try
            {
                m_strFullPdfPath = p_strFullPdfPath;
                ReadPdfFileInToMemoryStream(ref strFilePath);
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "LoadFirstPage", exp.Message + "\n" + exp.StackTrace);
            }
        }
       
        /// <summary>
        /// Reads the given pdf file in to memory stream with the given path
        /// </summary>
        /// <param name="FilePath">pdf file path</param>
        private void ReadPdfFileInToMemoryStream(ref String FilePath)
        {
            try
            {
                iTextSharp.text.pdf.PdfReader pdfFileReader = null;
                iTextSharp.text.pdf.PdfImportedPage imortedPage = null;
                iTextSharp.text.pdf.PdfWriter pdfUnitWriter = null;

                string p_Filepath = string.Empty;
                iTextSharp.text.Document pdfDocument = new iTextSharp.text.Document();
                // Takes the text after the last backslash. For "C:\a\b.pdf", LastIndexOf gives 4,
                // so the length is 10 - 4 - 1 = 5, which yields "b.pdf". Without a backslash,
                // LastIndexOf is -1 and the whole string is kept.
                var filenamewithextension = m_strFullPdfPath.Substring(m_strFullPdfPath.LastIndexOf(@"\") + 1, (m_strFullPdfPath.Length - (m_strFullPdfPath.LastIndexOf(@"\"))) - 1);

                // Throws when the name has no dot, because LastIndexOf returns -1. The exception
                // reaches the catch, and no page is rendered.
                var filenamewithoutextension = filenamewithextension.Substring(0, filenamewithextension.LastIndexOf("."));

                lblAttachName.Text = Convert.ToString(m_intcuurentViwedPage);

                // In this overload the reader opens m_strFullPdfPath, and the outer catch swallows
                // whatever that raises, without logging it.
                pdfFileReader = new iTextSharp.text.pdf.PdfReader(m_strFullPdfPath);
                using (MemoryStream ms = new MemoryStream())
                {


                    
                    pdfUnitWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDocument, ms);
                    pdfDocument.SetPageSize(pdfFileReader.GetPageSizeWithRotation(m_intcuurentViwedPage));
                    pdfDocument.Open();
                    iTextSharp.text.pdf.PdfContentByte pdfUnitWriterDirectContent = pdfUnitWriter.DirectContent;
                    m_NumberOfPages = pdfFileReader.NumberOfPages;
                        // m_intcuurentViwedPage is 1-based and must lie between 1 and
                        // NumberOfPages. The buttons keep it in that range only after a file has
                        // set the page count.
                        imortedPage = pdfUnitWriter.GetImportedPage(pdfFileReader, m_intcuurentViwedPage);
                        int pageRotation = pdfFileReader.GetPageRotation(m_intcuurentViwedPage);


                        // This path handles only 90 and 270, and both use the same matrix. Any
                        // other rotation, 180 included, is placed unchanged.
                        if (pageRotation == 90 || pageRotation == 270)
                        {
                            pdfUnitWriterDirectContent.AddTemplate(imortedPage, 0f, -1f, 1f, 0f, 0f,
                              pdfFileReader.GetPageSizeWithRotation(m_intcuurentViwedPage).Height);
                        }
                        else
                        {
                            pdfUnitWriterDirectContent.AddTemplate(imortedPage, 1f, 0f, 0f, 1f, 0f, 0f);
                        }

                    // The reader is closed only on the success path. Any exception thrown before
                    // this point leaves it open.
                    pdfFileReader.Close();
                    // Closing the document finishes the PDF inside ms, so ms.ToArray() is called
                    // only after this line.
                    pdfDocument.Close();

                    if (!Directory.Exists(m_strPreviewFolderPath))
                        Directory.CreateDirectory(m_strPreviewFolderPath);

                    // The file name joins the base name and the page number with no separator. A
                    // file "report.pdf" on page 3 becomes "report3.pdf", so "report1" page 1 and
                    // "report" page 11 share "report11.pdf". An existing file is reused here and
                    // never rewritten.
                    if (!File.Exists(m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf"))
                    {

                        File.WriteAllBytes(m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf", ms.ToArray());
                    }

                    FilePath = m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf";
                }
                {
                    // A new worker is made on every call, so IsBusy is always false here. The
                    // actual viewer load is passed back to the UI thread through LoadPdfInControl.
                    System.ComponentModel.BackgroundWorker m_LoadTheFileOnTheControl = new System.ComponentModel.BackgroundWorker();
                    m_LoadTheFileOnTheControl.DoWork += new System.ComponentModel.DoWorkEventHandler(m_LoadTheFileOnTheControl_DoWork);
                    m_LoadTheFileOnTheControl.RunWorkerAsync(FilePath);
                }
            }
            catch (Exception)
            {
            }
        }

        private void ReadPdfFileInToMemoryStream(ref String FilePath,Byte[] P_byteArrayFilePath)
        {
            iTextSharp.text.pdf.PdfReader pdfFileReader = null;
            iTextSharp.text.pdf.PdfImportedPage imortedPage = null;
            iTextSharp.text.pdf.PdfWriter pdfUnitWriter = null;

            try
            {

                string p_Filepath = string.Empty;
                iTextSharp.text.Document pdfDocument = new iTextSharp.text.Document();

                var filenamewithextension = m_strFullPdfPath.Substring(m_strFullPdfPath.LastIndexOf(@"\") + 1, (m_strFullPdfPath.Length - (m_strFullPdfPath.LastIndexOf(@"\"))) - 1);

                var filenamewithoutextension = filenamewithextension.Substring(0, filenamewithextension.LastIndexOf("."));

                lblAttachName.Text = Convert.ToString(m_intcuurentViwedPage);

                try
                {
                    pdfFileReader = new iTextSharp.text.pdf.PdfReader(P_byteArrayFilePath);

                }
                catch (Exception errCr)
                {
                    m_objLogger.LogError(CLASSNAME, "ReadPdfFileInToMemoryStream", errCr.Message + "\n" + errCr.StackTrace);
                    // If iTextSharp cannot parse the bytes, they are written unchanged over the
                    // attachment path and handed to the viewer as they are. The viewer is then
                    // disabled, so the buttons move the page number but the shown file stays the
                    // same.
                    File.WriteAllBytes(m_strFullPdfPath, P_byteArrayFilePath);
                    FilePath = m_strFullPdfPath;
                    this.m_objPdfViewer.UseWaitCursor = true;
                    this.m_objPdfViewer.FileName = FilePath;
                    this.m_objPdfViewer.UseWaitCursor = false;
                    this.m_objPdfViewer.Enabled = false;
                    return;

                }
                using (MemoryStream ms = new MemoryStream())
                {
                    try
                    {
                        pdfUnitWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDocument, ms);
                        pdfDocument.SetPageSize(pdfFileReader.GetPageSizeWithRotation(m_intcuurentViwedPage));
                        pdfDocument.Open();
                        iTextSharp.text.pdf.PdfContentByte pdfUnitWriterDirectContent = pdfUnitWriter.DirectContent;

                        m_NumberOfPages = pdfFileReader.NumberOfPages;

                        imortedPage = pdfUnitWriter.GetImportedPage(pdfFileReader, m_intcuurentViwedPage);
                      
                    }
                    catch (Exception errPDF)
                    {
                        m_objLogger.LogError(CLASSNAME, "ReadPdfFileInToMemoryStream", errPDF.Message + "\n" + errPDF.StackTrace);
                     

                        File.WriteAllBytes(m_strFullPdfPath, P_byteArrayFilePath);
                        FilePath = m_strFullPdfPath;
                        ((System.Windows.Forms.Control)this.m_objPdfViewer).UseWaitCursor = true;
                        this.m_objPdfViewer.FileName = FilePath;
                        ((System.Windows.Forms.Control)this.m_objPdfViewer).UseWaitCursor = false;
                        return;
                    }

                    int pageRotation = pdfFileReader.GetPageRotation(m_intcuurentViwedPage);

                    // Both values already have the page rotation applied, so for a 90 or 270 page
                    // the width and height are swapped relative to the unrotated page.
                    float pageWidth = pdfFileReader.GetPageSizeWithRotation(m_intcuurentViwedPage).Width;
                    float pageHeight = pdfFileReader.GetPageSizeWithRotation(m_intcuurentViwedPage).Height;


                    //auto angle/rotatecontent of pdf so that it is displayed in proper direction when attachment is opened.
                    switch (pageRotation)
                    {

                        // Each matrix (a, b, c, d, e, f) maps the imported page onto an upright
                        // sheet. With rotation 90 and a page 612 wide by 792 tall as rotated, the
                        // point (x, y) lands at (y, 792 - x), which turns the content a quarter
                        // turn and shifts it back onto the sheet.
                        case 0:
                            pdfUnitWriter.DirectContent.AddTemplate(imortedPage, 1f, 0f, 0f, 1f, 0f, 0f);
                            break;

                        case 90:
                            pdfUnitWriter.DirectContent.AddTemplate(imortedPage, 0f, -1f, 1f, 0f, 0f, pageHeight);
                            break;

                        case 180:
                            // At 180 degrees both axes are flipped, and the origin moves to the
                            // far corner (pageWidth, pageHeight), so the content stays on the
                            // sheet.
                            pdfUnitWriter.DirectContent.AddTemplate(imortedPage, -1f, 0f, 0f, -1f, pageWidth, pageHeight);
                            break;

                        case 270:
                            // At 270 degrees (x, y) maps to (pageWidth - y, x), a quarter turn the
                            // other way, and the shift is along the width.
                            pdfUnitWriter.DirectContent.AddTemplate(imortedPage, 0f, 1f, -1f, 0f, pageWidth, 0f);
                            break;

                        default:
                            // Any rotation other than 0, 90, 180 or 270 throws. The outer catch
                            // logs it and no preview file is written for that page.
                            throw new System.InvalidOperationException(string.Format("Unexpected page rotation: [{0}].", pageRotation));



                    }

                    pdfFileReader.Close();
                    pdfDocument.Close();

                    if (!Directory.Exists(m_strPreviewFolderPath))
                        Directory.CreateDirectory(m_strPreviewFolderPath);

                    // Both branches write the file, so in this overload the single-page copy is
                    // always refreshed, even when a file with that name already exists.
                    if (!File.Exists(m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf"))
                    {

                        File.WriteAllBytes(m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf", ms.ToArray());
                    }
                    else
                    {
                           File.WriteAllBytes(m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf", ms.ToArray());  
                    }
                        FilePath = m_strPreviewFolderPath + @"\" + filenamewithoutextension + m_intcuurentViwedPage + ".pdf";
                }
                {
                    System.ComponentModel.BackgroundWorker m_LoadTheFileOnTheControl = new System.ComponentModel.BackgroundWorker();
                    if (!m_LoadTheFileOnTheControl.IsBusy)
                    {
                        m_LoadTheFileOnTheControl.DoWork += new System.ComponentModel.DoWorkEventHandler(m_LoadTheFileOnTheControl_DoWork);
                        m_LoadTheFileOnTheControl.RunWorkerAsync(FilePath);

                    }
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "ReadPdfFileInToMemoryStream", exp.Message + "\n" + exp.StackTrace);
            }
        }

        /// <summary>
        /// This method gets called when the file loads in the control using the background worker
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">DoWorkEventArgs object</param>
        private void m_LoadTheFileOnTheControl_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                String strFilePath = Convert.ToString(e.Argument);
                LoadPdfInControl(strFilePath);
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "m_LoadTheFileOnTheControl_DoWork", exp.Message + "\n" + exp.StackTrace);
            }
        }
        /// <summary>
        /// Loads the pdf file to the control
        /// </summary>
        /// <param name="p_strFilePath"></param>
        public void LoadPdfInControl(String p_strFilePath)
        {
            try
            {
                // DoWork runs on a pool thread, so the call is marshalled to the UI thread before
                // the viewer is touched. Invoke blocks the worker until the load is done.
                if (this.InvokeRequired)
                {
                    this.Invoke(new dLoadFileForPreviewInBGWorker(LoadPdfInControl), new object[] { p_strFilePath });
                }
                else
                {
                    this.m_objPdfViewer.UseWaitCursor = true;
                    this.m_objPdfViewer.FileName = p_strFilePath;

                    this.m_objPdfViewer.UseWaitCursor = false;
                    
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "LoadPdfInControl", exp.Message + "\n" + exp.StackTrace);
            }
        }
       

        #region EventHandlers

      /// <summary>
      /// This will decrement the current view page and will go to the previous page
      /// </summary>
      /// <param name="sender">specifies the button to be clicked</param>
      /// <param name="e">Specifies the event argument</param>
        private void btnPrevious_Click(object sender, EventArgs e)
        {
            try
            {
                // The page stays at 1 or above. Going back from page 1 decrements to 0 and is
                // reset to 1, and the event is still raised, which renders page 1 again.
                m_intcuurentViwedPage--;
                if (0 == m_intcuurentViwedPage)
                {
                    m_intcuurentViwedPage = 1;
                }
                if (null != eViewPageChanged)
                {
                    eViewPageChanged(m_intcuurentViwedPage, m_byteArrayOfPDFFile);
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "btnPrevious_Click", exp.Message + "\n" + exp.StackTrace);
            }
        }
        /// <summary>
        /// This will increment the current view page and will go to the next page
        /// </summary>
        /// <param name="sender"> specifies the button to be clicked</param>
        /// <param name="e">Specifies the event argument</param>
        private void btnNext_Click(object sender, EventArgs e)
        {
            try
            {
                m_intcuurentViwedPage++;
                // If m_NumberOfPages is still 0, because no file has been read yet, every click
                // stays on the current page.
                if (m_intcuurentViwedPage > m_NumberOfPages)
                {
                    m_intcuurentViwedPage--;
                }
                // eViewPageChanged has a subscriber only after initWebBrowser has run with a
                // non-null byte array. Until then the buttons change only the stored page number.
                if (null != eViewPageChanged)
                {
                    eViewPageChanged(m_intcuurentViwedPage, m_byteArrayOfPDFFile);
                }
            }
            catch (Exception exp)
            {
                m_objLogger.LogError(CLASSNAME, "btnNext_Click", exp.Message + "\n" + exp.StackTrace);
            }
        }
       #endregion

        #endregion
          
    }
}

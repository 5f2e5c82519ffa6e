// Plain stand-in for the PDFView viewer: no PDF renderer is available, so it names the file it was given.
using System.IO;
using System.Windows.Forms;

namespace PDFView
{
    /// <summary>
    /// Viewer of one PDF file: setting FileName loads it; here it shows the file's name and
    /// size, or that the file is missing.
    /// </summary>
    public class PDFViewer : UserControl
    {
        private readonly Label m_lblFile = new Label();
        private string m_strFileName;

        public PDFViewer()
        {
            m_lblFile.Dock = DockStyle.Fill;
            m_lblFile.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(m_lblFile);
        }

        public string FileName
        {
            get { return m_strFileName; }
            set
            {
                m_strFileName = value;
                FileInfo objFile = new FileInfo(value);
                m_lblFile.Text = objFile.Exists
                    ? objFile.Name + " (" + objFile.Length + " bytes)"
                    : objFile.Name + " (file not found)";
            }
        }
    }
}

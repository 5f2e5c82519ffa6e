/*
 * A read-only note viewer that shows a NoteItem either as HTML in a WebBrowser or as RTF or plain
 * text in a rich text box. Both controls fill the same area, and their visibility decides which
 * one shows. AssignValues always clears first through ClearValues, then picks one body format.
 * Both methods catch and log every exception instead of throwing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SysFramework.Tools.SysMVPCommon;
using TORTEZA.SysMessagingItems;
using SysFramework.Tools.SysRichTextBox;
using ValvoLio.Classes;

namespace ValvoLio.UserControls
{
    public class DetailNoteView : MVPUserControlView
    {
        #region Class Variables
        private const string CLASS_NAME = "DetailNoteView";
        /// <summary>
        /// Static, so every new instance replaces the logger used by all instances; each logger is
        /// built with the same CLASS_NAME.
        /// </summary>
        private static Logger.ExceptionLogger m_LogObj;
        private IContainer components;
        private SysRichTextBox sysrichTextBox_Note;
        private WebBrowser webBrowser;
        #endregion

        #region Constructor
        public DetailNoteView()
        {
            InitializeComponent();
            m_LogObj = new Logger.ExceptionLogger(CLASS_NAME);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Assign Values to User Control
        /// </summary>
        public void AssignValues(Object p_NoteItemObj)
        {
            try
            {
                // Cleared before any check, so a null object or one of another type leaves the
                // view empty; only the null case is logged.
                ClearValues();
                if (p_NoteItemObj == null)
                {
                    m_LogObj.LogError(CLASS_NAME, "AssignValues", "Note object is null");
                    return;
                }

                // Convert.ToString of a Type gives its full name. Lowering both sides makes the
                // comparison case-insensitive, and only that exact type matches, not subclasses.
                string EntryObjectName = Convert.ToString(p_NoteItemObj.GetType()).ToLower();

                if (EntryObjectName == ValvoLio.Classes.MessageClass.NoteItemNameSpace.ToLower())
                {
                    NoteItem oNoteItem = (NoteItem)p_NoteItemObj;

                    // HTML wins over RTF, and RTF wins over plain Body; a note with none of the
                    // three stays blank.
                    if (!String.IsNullOrEmpty(oNoteItem.HTMLBody))
                    {
                        sysrichTextBox_Note.Visible = false;
                        webBrowser.Dock = DockStyle.Fill;
                        webBrowser.Visible = true;

                        if (!String.IsNullOrEmpty(oNoteItem.HTMLBody))
                        {
                            // Document is null until the browser holds a page, hence the check
                            // before writing an empty string ahead of the new DocumentText.
                            webBrowser.Navigate("about:blank");
                            if (webBrowser.Document != null)
                            {
                                webBrowser.Document.Write(String.Empty);
                            }
                            webBrowser.DocumentText = oNoteItem.HTMLBody;
                        }
                    }
                    else
                    {
                        sysrichTextBox_Note.Visible = true;
                        webBrowser.Visible = false;

                        if (!String.IsNullOrEmpty(oNoteItem.RTFBody))
                        {
                            sysrichTextBox_Note.Rtf = oNoteItem.RTFBody;
                        }
                        else if (!String.IsNullOrEmpty(oNoteItem.Body))
                        {
                            sysrichTextBox_Note.Text = oNoteItem.Body;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                m_LogObj.LogError(CLASS_NAME, "AssignValues", exception);
            }
        }

        /// <summary>
        /// Clear User Control
        /// </summary>
        public void ClearValues()
        {
            try
            {
                // Invoke runs this same method on the UI thread and waits for it to finish before
                // returning.
                if (InvokeRequired)
                {
                    ClearValuesDel d = new ClearValuesDel(ClearValues);
                    Invoke(d);
                }
                else
                {
                    // Rtf and Text are both reset, then the browser gets an empty page.
                    sysrichTextBox_Note.Rtf = String.Empty;
                    sysrichTextBox_Note.Text = String.Empty;
                    webBrowser.DocumentText = String.Empty;
                }
            }
            catch (Exception exception)
            {
                m_LogObj.LogError(CLASS_NAME, "ClearValues", exception);
            }
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both controls start at 494 by 465 and fill the view; the browser starts hidden, and the
        /// rich text box is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.sysrichTextBox_Note = new SysRichTextBox();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.Margin = new Padding(0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new Size(494, 465);
            this.webBrowser.TabIndex = 1;
            this.webBrowser.Visible = false;
            // 
            // sysrichTextBox_Note
            // 
            this.sysrichTextBox_Note.BackColor = Color.White;
            this.sysrichTextBox_Note.Dock = DockStyle.Fill;
            this.sysrichTextBox_Note.Location = new Point(0, 0);
            this.sysrichTextBox_Note.Margin = new Padding(0);
            this.sysrichTextBox_Note.Name = "sysrichTextBox_Note";
            this.sysrichTextBox_Note.ReadOnly = true;
            this.sysrichTextBox_Note.Size = new Size(494, 465);
            this.sysrichTextBox_Note.TabIndex = 0;
            this.sysrichTextBox_Note.Text = "";
            // 
            // DetailNoteView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Controls.Add(this.sysrichTextBox_Note);
            this.Name = CLASS_NAME;
            this.Size = new Size(494, 465);
            this.ResumeLayout(false);
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Delegate for handling Cross thread operations
        /// </summary>
        internal delegate void ClearValuesDel();
        #endregion
    }
}

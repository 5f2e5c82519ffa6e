namespace SelriVel.UI.MailPreview.Forms
{
    partial class AttachmentPreview
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachmentPreview));
            this.webBrowser_AttachmentPreview = new System.Windows.Forms.WebBrowser();
            this.pnlBack = new System.Windows.Forms.Panel();
            this.axFramerControl1 = new AxDSOFramer.AxFramerControl();
            this.pnlBack.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axFramerControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // webBrowser_AttachmentPreview
            // 
            this.webBrowser_AttachmentPreview.AllowWebBrowserDrop = false;
            this.webBrowser_AttachmentPreview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser_AttachmentPreview.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser_AttachmentPreview.Location = new System.Drawing.Point(0, 0);
            this.webBrowser_AttachmentPreview.Margin = new System.Windows.Forms.Padding(0);
            this.webBrowser_AttachmentPreview.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser_AttachmentPreview.Name = "webBrowser_AttachmentPreview";
            this.webBrowser_AttachmentPreview.Size = new System.Drawing.Size(794, 572);
            this.webBrowser_AttachmentPreview.TabIndex = 0;
            // 
            // pnlBack
            // 
            this.pnlBack.Controls.Add(this.webBrowser_AttachmentPreview);
            this.pnlBack.Controls.Add(this.axFramerControl1);
            this.pnlBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBack.Location = new System.Drawing.Point(0, 0);
            this.pnlBack.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new System.Drawing.Size(794, 572);
            this.pnlBack.TabIndex = 1;
            // 
            // axFramerControl1
            // 
            this.axFramerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axFramerControl1.Enabled = true;
            this.axFramerControl1.Location = new System.Drawing.Point(0, 0);
            this.axFramerControl1.Name = "axFramerControl1";
            this.axFramerControl1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axFramerControl1.OcxState")));
            this.axFramerControl1.Size = new System.Drawing.Size(794, 572);
            this.axFramerControl1.TabIndex = 1;
            // 
            // AttachmentPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(794, 572);
            this.Controls.Add(this.pnlBack);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = AttachmentPreview.CLASS_NAME;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Attachment Preview";
            this.Load += new System.EventHandler(this.AttachmentPreview_Load);
            this.pnlBack.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.axFramerControl1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public const string CLASS_NAME = "AttachmentPreview";
        internal static OfficeComponentVersion
                OFFICEINSTALLED;
        private string m_AttachmentPath;
        private string m_strAttchmentName;
        private MailControl.PreviewAttachmentInControl m_prevAttachInControl;
        public System.Windows.Forms.WebBrowser webBrowser_AttachmentPreview;
        public static System.Collections.Specialized.ListDictionary m_objListDictionaryExtension;
        private System.Windows.Forms.Panel pnlBack;
        private AxDSOFramer.AxFramerControl axFramerControl1;
        public MailExaminer.UserControls.SysPDFPreview m_objPdfPreviewControl;
        public byte[] m_objAttachmentByteArray;
    }
}

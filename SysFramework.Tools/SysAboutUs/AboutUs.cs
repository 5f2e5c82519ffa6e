/*
 * Shows a fixed-size about dialog whose texts stay blank until SetFields fills them from an
 * AboutUsParams. The constructor only lays out the controls. The link shows the web address, and a
 * click opens that same address. The single OK button closes the dialog on Enter or Esc.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace SysFramework.Tools.SysAboutUs
{
    /// <summary>
    /// About box: product, version, copyright line and the product's web site.
    /// </summary>
    public class AboutUs : Form
    {
        private Label m_lblProduct;
        private Label m_lblVersion;
        private Label m_lblCopyright;
        private LinkLabel m_lnkWebSite;

        public AboutUs()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(380, 170);

            m_lblProduct = NewLabel(20);
            // This font is derived from the form font, so it must come after Font is set above.
            m_lblProduct.Font = new Font(Font, FontStyle.Bold);
            m_lblVersion = NewLabel(48);
            m_lblCopyright = NewLabel(76);
            m_lnkWebSite = new LinkLabel();
            m_lnkWebSite.AutoSize = true;
            m_lnkWebSite.Location = new Point(20, 104);
            m_lnkWebSite.LinkClicked += new LinkLabelLinkClickedEventHandler(m_lnkWebSite_LinkClicked);
            Controls.Add(m_lnkWebSite);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Size = new Size(80, 24);
            // Pinned 96 pixels from the right and 36 from the bottom of the 380 by 170 client
            // area, which places it at (284, 134).
            btnOK.Location = new Point(ClientSize.Width - 96, ClientSize.Height - 36);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            CancelButton = btnOK;
        }

        private Label NewLabel(int p_intTop)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new Point(20, p_intTop);
            Controls.Add(lbl);
            return lbl;
        }

        public void SetFields(AboutUsParams p_objParams)
        {
            // A null or empty Year falls back to SysUtil.Year.
            string strYear = string.IsNullOrEmpty(p_objParams.Year) ? SysUtil.Year : p_objParams.Year;
            Text = "About " + p_objParams.ProductName;
            m_lblProduct.Text = p_objParams.ProductName;
            m_lblVersion.Text = "Version " + p_objParams.ProductVersion;
            // Trim removes the trailing space left when CompanyName is null, so the line then ends
            // at the year.
            m_lblCopyright.Text = ("Copyright \u00A9 " + strYear + " " + (p_objParams.CompanyName ?? "")).Trim();
            m_lnkWebSite.Text = p_objParams.ProductWebSite ?? "";
        }

        private void m_lnkWebSite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An empty link text starts nothing, as when ProductWebSite was null or SetFields was
            // never called.
            if (!string.IsNullOrEmpty(m_lnkWebSite.Text))
            {
                Process.Start(m_lnkWebSite.Text);
            }
        }
    }
}

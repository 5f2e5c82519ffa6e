/*
 * Exercises the mail preview control on a shown form: headers, body and attachments are fed in
 * through its public methods, then its inner child controls are fetched by field name through
 * Field.Get and their text, attachment items and body highlighting are checked. The second test
 * checks that assigning a later mail replaces the attachment list rather than adding to it.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelriVel.UI.MailPreview;
using Xunit;

namespace UI.Tests
{
    public class MailControlTests
    {
        [Fact]
        public void ShowsHeadersBodyAttachmentsAndHighlightsTheSearchedWord()
        {
            using (Form objForm = new Form())
            {
                MailControl objMail = new MailControl();
                objForm.Controls.Add(objMail);
                // Showing the form creates the window handles of the control and its rich text
                // boxes before any value or highlighting is applied.
                objForm.Show();
                // The one token is shared by the subject and the body and asks for the word to be
                // marked with a yellow background; the header calls pass null for no highlighting.
                HighlightTokens[] arrTokens = { new HighlightTokens("invoice", Color.Yellow) };

                objMail.AddValue(MailControl.AttributeName.FROM, "alice@example.org", null);
                objMail.AddValue(MailControl.AttributeName.TO, "bob@example.org", null);
                objMail.AddValue(MailControl.AttributeName.SUBJECT, "Your invoice", arrTokens);
                objMail.AddBody("Please find the invoice attached.", MailControl.BodyType.NORMAL, arrTokens);
                objMail.AddAttachment("invoice.pdf", 7, false, Color.Empty);

                Assert.Equal("From", Field.Get<Label>(objMail, "lblHeader_From").Text);
                Assert.Equal("alice@example.org", Field.Get<RichTextBox>(objMail, "richTextBoxFrom").Text);
                Assert.Equal("bob@example.org", Field.Get<RichTextBox>(objMail, "txtTo").Text);
                Assert.Equal("Your invoice", Field.Get<RichTextBox>(objMail, "txtSubj").Text);
                Tarro.Windows.Forms.RichTextBox objBody = Field.Get<Tarro.Windows.Forms.RichTextBox>(objMail, "richTextBoxBody");
                Assert.Equal("Please find the invoice attached.", objBody.Text);
                ToolStrip objAttachments = Field.Get<ToolStrip>(objMail, "toolStripAttachmentsList");
                Assert.Equal(new[] { "invoice.pdf" }, objAttachments.Items.Cast<ToolStripItem>().Select(i => i.Text));

                // Selecting one character inside the word (offset 2) and reading
                // SelectionBackColor tells whether the highlight covered it. Colours are compared
                // through ToArgb because Color equality also compares the named-colour state, so a
                // plain Equal could fail for the same shade.
                objBody.Select(objBody.Text.IndexOf("invoice") + 2, 1);
                Assert.Equal(Color.Yellow.ToArgb(), objBody.SelectionBackColor.ToArgb());
                objBody.Select(objBody.Text.IndexOf("attached") + 2, 1);
                Assert.NotEqual(Color.Yellow.ToArgb(), objBody.SelectionBackColor.ToArgb());
            }
        }

        [Fact]
        public void ShowsOnlyTheAttachmentsOfTheLastAssignedMail()
        {
            using (Form objForm = new Form())
            {
                MailControl objMail = new MailControl();
                objForm.Controls.Add(objMail);
                objForm.Show();
                objMail.AssignValues("alice@example.org", "bob@example.org", "", "First", "", "", new[] { "first.pdf" }, null);
                objMail.AssignValues("alice@example.org", "bob@example.org", "", "Second", "", "", new[] { "second.pdf" }, null);

                FlowLayoutPanel objList = Field.Get<FlowLayoutPanel>(objMail, "flowLayout_AttachmentsList");
                // Items are gathered across every ToolStrip in the panel, so a strip left over
                // from the first mail would show up as an extra name.
                Assert.Equal(new[] { "second.pdf" }, objList.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).Select(i => i.Text));
            }
        }
    }
}

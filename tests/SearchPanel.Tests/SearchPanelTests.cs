/*
 * Drives the search panel as a user would on the shared SearchCase. Each test builds a panel
 * through CreatePanel and most place it in a shown form. Search types words into txtSearch, clicks
 * btnSearch and pumps window messages until the button is enabled again, then returns dgvResults.
 * Results are read by column, mail hits are tagged with a MailID and attachment hits with an
 * AttachmentID, and GetSelectedItems hands on the ticked rows.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelriVel.Tools.SearchUI;
using TORTEZA.SysMessagingItems;
using Xunit;

namespace SearchPanel.Tests
{
    public partial class SearchPanelTests : IClassFixture<SearchCase>
    {
        private readonly SearchCase m_objCase;

        public SearchPanelTests(SearchCase p_objCase)
        {
            m_objCase = p_objCase;
        }

        /// <summary>
        /// Searches every nested control; Single throws when the name is missing or found more than
        /// once.
        /// </summary>
        private static T Find<T>(Control p_objPanel, string p_strName) where T : Control
        {
            return (T)p_objPanel.Controls.Find(p_strName, true).Single();
        }

        /// <summary>Types the words, clicks Search and waits (pumping the window's messages) for the listing.</summary>
        private static DataGridView Search(SearchUserControl p_objPanel, string p_strWords)
        {
            Find<TextBox>(p_objPanel, "txtSearch").Text = p_strWords;
            Button objSearch = Find<Button>(p_objPanel, "btnSearch");
            objSearch.PerformClick();
            // Polls while the button is disabled, up to 600 times at 50 ms (about 30 s), calling
            // DoEvents so the panel's work queued on this thread can run.
            for (int i = 0; i < 600 && !objSearch.Enabled; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
            Assert.True(objSearch.Enabled, "search did not finish");
            return Find<DataGridView>(p_objPanel, "dgvResults");
        }

        private static string[] Column(DataGridView p_objGrid, string p_strColumn)
        {
            // Convert.ToString turns a null cell value into an empty string.
            return p_objGrid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[p_strColumn].Value)).ToArray();
        }

        [Fact]
        public void A_searched_word_lists_the_mails_and_attachments_that_hold_it_and_hands_the_ticked_hit_on()
        {
            using (Form objForm = new Form())
            {
                SearchUserControl objPanel = m_objCase.CreatePanel();
                objPanel.Dock = DockStyle.Fill;
                objForm.Controls.Add(objPanel);
                objForm.Show();

                DataGridView objGrid = Search(objPanel, "figures");
                Assert.Equal(new[] { "Quarterly figures" }, Column(objGrid, "Subject"));
                // The mail hit's unique ID is kept to check the attachment hit's parent below.
                string strMailId = Assert.IsType<MailID>(objGrid.Rows[0].Tag).GetUniqueID();

                objGrid = Search(objPanel, "zucchini");
                Assert.Equal(new[] { "notes.txt" }, Column(objGrid, "FileName"));
                // The tick is set on the cell value directly, without a mouse click.
                objGrid.Rows[0].Cells["Select"].Value = true;
                AttachmentID objHit = Assert.IsType<AttachmentID>(Assert.Single(objPanel.GetSelectedItems()));
                // The attachment hit's parent must be the Quarterly figures mail found by the
                // first search.
                Assert.Equal(strMailId, objHit.m_objItemID.GetUniqueID());
            }
        }

        [Fact]
        public void A_hit_is_previewed_with_the_searched_word_highlighted()
        {
            using (Form objForm = new Form { Size = new Size(1000, 800) })
            {
                SearchUserControl objPanel = m_objCase.CreatePanel();
                objPanel.Dock = DockStyle.Fill;
                objForm.Controls.Add(objPanel);
                objForm.Show();

                DataGridView objGrid = Search(objPanel, "figures");
                Application.DoEvents();

                Tarro.Windows.Forms.RichTextBox objBody = (Tarro.Windows.Forms.RichTextBox)objPanel.Controls.Find("richTextBoxBody", true).Single();
                Assert.Equal("Hello Bob, the figures are attached.", objBody.Text.Trim());
                // Selects one character inside "figures" and, below, one inside "attached": only
                // the searched word may have a yellow background.
                objBody.Select(objBody.Text.IndexOf("figures") + 2, 1);
                Assert.Equal(Color.Yellow.ToArgb(), objBody.SelectionBackColor.ToArgb());
                objBody.Select(objBody.Text.IndexOf("attached") + 2, 1);
                Assert.NotEqual(Color.Yellow.ToArgb(), objBody.SelectionBackColor.ToArgb());
            }
        }

        [Fact]
        public void An_empty_search_box_is_refused_without_asking_the_engine()
        {
            SearchUserControl objPanel = m_objCase.CreatePanel();
            bool bAsked = false;
            // The handler records any call to the engine; it must never run.
            objPanel.OnSearchClick += delegate(PrinoVex.ISearch.SearchParams p, out PrinoVex.ISearch.SearchReturnTypeParams r) { bAsked = true; r = null; };

            // The box holds only spaces and a pair of quotes, which the panel must treat as empty.
            DataGridView objGrid = Search(objPanel, "  \"\" ");

            Assert.False(bAsked);
            Assert.Equal(0, objGrid.Rows.Count);
            Assert.Equal("Enter a word to search for.", Find<Label>(objPanel, "lblStatus").Text);
        }
    }
}

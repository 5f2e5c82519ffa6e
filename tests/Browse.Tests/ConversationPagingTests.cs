using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.SuperGrid;
using MailExaminer.UserControls;
using Xunit;

namespace Browse.Tests
{
    public class ConversationPagingTests
    {
        /// <summary>
        /// A folder of 200 mails in the conversation view shows the first 110; a click on the last row shown brings in
        /// the next 30 and drops 30 from the top, so the grid keeps 110 rows.
        /// </summary>
        [Fact]
        public void ClickOnTheLastRowShownBringsInTheNextMails()
        {
            DataTable dtMails = new DataTable();
            dtMails.Columns.Add("Id");
            dtMails.Columns.Add("Conversation");
            for (int i = 0; i < 200; i++)
                dtMails.Rows.Add("m" + i.ToString("000"), "Budget");
            using (Form objForm = new Form())
            using (ConversationView objView = new ConversationView { TagColName = "Id", GroupByColumns = new List<string> { "Conversation" } })
            {
                objForm.Controls.Add(objView);
                objForm.Show();
                objView.LoadConversationMails(dtMails);
                GridGroup objGroup = (GridGroup)objView.superGrid_ConversationView.PrimaryGrid.Rows[0];
                Assert.Equal(110, objGroup.Rows.Count);

                objView.superGrid_ConversationView.ClickRow((GridRow)objGroup.Rows[109]);

                List<object> lstShown = objGroup.Rows.Cast<GridRow>().Select(r => r.Tag).ToList();
                Assert.Equal(110, lstShown.Count);
                Assert.Contains("m139", lstShown);
            }
        }
    }
}

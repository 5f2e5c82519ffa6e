/*
 * Checks that the Home list presenter keeps every added account after its table is bound to a grid
 * and sorted. The grid and the final assertion both read the presenter's AllFileDT, so the
 * expected order (alice before bob, though bob is added first) is the sort's effect on that shared
 * table.
 */
using System.Data;
using System.Linq;
using MailExaminer.Classes;
using SysFramework.Tools.SysDataGridView;
using Xunit;
using ReaderType = MailExaminerManager.MailExaminerManager.ReaderType;

namespace Program.Tests
{
    public class HomeListTests
    {
        /// <summary>
        /// Two accounts added to the Home list, then its grid sorted by a column header: both rows stay in the list.
        /// </summary>
        [Fact]
        public void SortingTheHomeListAfterAddingKeepsEveryFile()
        {
            AllFilePresenter objPresenter = new AllFilePresenter(new BusinessLogic());
            foreach (string strAccount in new[] { "bob@example.com", "alice@example.com" })
            {
                Assert.True(objPresenter.AddFileToDT(new MessageClass.XMLFileValues
                {
                    ReaderType = ReaderType.Advance, UserName = strAccount, ReaderName = "IMAP", Status = "Pending", Percent = "0"
                }));
            }
            using (SysDataGridView dgvFiles = new SysDataGridView())
            {
                dgvFiles.SetVirtualDataSource(objPresenter.AllFileDT);
                // The grid is disposed at the end of the using block, and the assertion reads the
                // table afterwards, so the rows must outlive the grid.
                dgvFiles.sortGridViewTable("FileName");
            }
            Assert.Equal(new[] { "alice@example.com", "bob@example.com" },
                objPresenter.AllFileDT.Rows.Cast<DataRow>().Select(r => (string)r["FileName"]));
        }
    }
}

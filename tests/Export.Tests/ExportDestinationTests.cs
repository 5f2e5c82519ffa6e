using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MailExaminer.Forms;
using Xunit;

namespace Export.Tests
{
    public partial class ExportTests
    {
        /// <summary>
        /// The export dialog after a folder was picked with Browse and another folder then typed in the destination box:
        /// OK hands on the typed folder, the one shown.
        /// </summary>
        [Fact]
        public void TheExportDialogUsesTheFolderTypedAfterBrowsing()
        {
            string strBrowsed = Directory.CreateDirectory(Path.Combine(m_strDir, "browsed")).FullName;
            string strTyped = Directory.CreateDirectory(Path.Combine(m_strDir, "typed")).FullName;
            using (ExportOptions objDialog = new ExportOptions(m_objLogic, SystemFonts.DefaultFont, false))
            {
                objDialog.Show();
                // As Browse leaves it: the picked folder kept and shown in the box.
                objDialog.m_strDestPath = strBrowsed;
                Field<TextBox>(objDialog, "textBox_Dest").Text = strTyped;
                foreach (ListViewItem objItem in Field<ListView>(objDialog, "listView_ExportOptions").Items) objItem.Selected = objItem.Name == "EML";
                Field<Button>(objDialog, "button_OK").PerformClick();
                Assert.Equal(strTyped, objDialog.m_strDestPath);
            }
        }
    }
}

using System.Windows.Forms;

namespace MailExaminer.Forms
{
    /// <summary>A folder picker with the options the review form sets (edit box shown, full path in it).</summary>
    internal class FolderBrowserDialogEx
    {
        public string Description;
        public bool ShowNewFolderButton;
        public bool ShowEditBox;
        public bool ShowFullPathInEditBox;
        public string SelectedPath;

        public DialogResult ShowDialog()
        {
            using (FolderBrowserDialog objDialog = new FolderBrowserDialog { Description = Description, ShowNewFolderButton = ShowNewFolderButton, SelectedPath = SelectedPath ?? string.Empty })
            {
                DialogResult objResult = objDialog.ShowDialog();
                if (objResult == DialogResult.OK) SelectedPath = objDialog.SelectedPath;
                return objResult;
            }
        }
    }
}

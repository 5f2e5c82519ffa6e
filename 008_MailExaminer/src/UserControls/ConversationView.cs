using System.Windows.Forms;

namespace MailExaminer.UserControls
{
    /// <summary>
    /// The conversation view of the mail list (mails grouped by conversation): only the members the program uses.
    /// </summary>
    internal class ConversationView : UserControl
    {
        internal enum ColumnType
        {
            Text,
            CheckBox,
            Image
        }

        internal class HeaderCheckBoxDetails
        {
            internal bool AddHeaderCheckBox;
            internal bool AllowTriState;
            internal string CheckBoxColName;
        }
    }
}

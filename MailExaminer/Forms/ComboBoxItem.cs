namespace MailExaminer.Forms
{
    /// <summary>An entry of a combo box: the text shown and the name behind it.</summary>
    internal class ComboBoxItem
    {
        internal string ItemText;
        internal string ItemName;

        internal ComboBoxItem(string p_strText, string p_strName)
        {
            ItemText = p_strText;
            ItemName = p_strName;
        }

        public override string ToString()
        {
            return ItemText;
        }
    }
}

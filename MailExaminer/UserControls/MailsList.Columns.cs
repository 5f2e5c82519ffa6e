namespace MailExaminer.UserControls
{
    public partial class MailsList
    {
        /// <summary>The fixed leading columns of the mail grid, by index.</summary>
        internal enum GridStaticColumns
        {
            SelectAll = 0,
            IsHiddenTag = 1
        }
    }
}

// Stand-in for DotNetBar's TextBoxX and RichTextBoxEx: the plain text boxes with the style objects the program sets.
namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A TextBox whose border style object (Border) the designer sets.
    /// </summary>
    public class TextBoxX : System.Windows.Forms.TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    /// <summary>
    /// A RichTextBox whose background style object (BackgroundStyle) the designer sets.
    /// </summary>
    public class RichTextBoxEx : System.Windows.Forms.RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }
}

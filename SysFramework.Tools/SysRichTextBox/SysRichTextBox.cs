/*
 * A RichTextBox subclass whose only constructor calls the base one.
 */
using System.Windows.Forms;

namespace SysFramework.Tools.SysRichTextBox
{
	public class SysRichTextBox:RichTextBox
	{
		public SysRichTextBox()
			:base()
		{
		}
	}
}

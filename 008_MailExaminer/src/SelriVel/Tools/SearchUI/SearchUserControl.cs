// The search panel (full-text search over the case): only the members the main window uses.
using System.Windows.Forms;

namespace SelriVel.Tools.SearchUI
{
    public class SearchUserControl : UserControl
    {
    }
}

namespace SelriVel.Tools.SearchUI.Classes
{
    public class RegularExpressionDetails
    {
    }
}

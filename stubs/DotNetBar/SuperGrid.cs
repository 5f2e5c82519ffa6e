// Stand-in for the SuperGrid sort direction the program sets on its grids.
namespace DevComponents.DotNetBar.SuperGrid
{
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }
}

// Plain stand-in for the Excel interop interfaces the program names; a running Excel would supply the objects behind them.
using System.Collections;

namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        Workbooks Workbooks { get; }
    }

    public interface Workbooks : IEnumerable
    {
    }

    public interface Workbook
    {
        string FullName { get; }
        void Close(object SaveChanges, object Filename, object RouteWorkbook);
    }
}

using System.Linq;
using System.Reflection;

namespace Export.Tests
{
    /// <summary>Runs a test's step (assembly, type, static method, string arguments) in a process started from bin/; its result is the exit code.</summary>
    public static class ExportHost
    {
        [System.STAThread]
        public static int Main(string[] p_arrArgs)
        {
            return (int)Assembly.LoadFrom(p_arrArgs[0]).GetType(p_arrArgs[1]).GetMethod(p_arrArgs[2]).Invoke(null, p_arrArgs.Skip(3).ToArray());
        }
    }
}

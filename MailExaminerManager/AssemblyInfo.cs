using System.Runtime.CompilerServices;

// The manager's tests reach the CSV report, an internal class.
[assembly: InternalsVisibleTo("Manager.Tests")]

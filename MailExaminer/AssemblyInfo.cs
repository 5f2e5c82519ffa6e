using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyProduct("MailPro+")]
[assembly: AssemblyCopyright("Copyright © 2013")]
[assembly: AssemblyTrademark("0.1.5  Beta  ")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Hidden.Tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Browse.Tests")]
[assembly: InternalsVisibleTo("SearchPanel.Tests")]
[assembly: InternalsVisibleTo("Export.Tests")]
[assembly: InternalsVisibleTo("Service.Tests")]

using System.Runtime.CompilerServices;

// The program's tests reach its internal classes (BusinessLogic, MessageClass, Program).
[assembly: InternalsVisibleTo("Program.Tests")]

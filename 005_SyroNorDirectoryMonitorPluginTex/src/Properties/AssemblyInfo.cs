using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("TextLog.Tests")]

using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("GridLog.Tests")]

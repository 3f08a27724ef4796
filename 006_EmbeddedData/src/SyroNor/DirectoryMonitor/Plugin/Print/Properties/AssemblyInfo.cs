using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Print.Tests")]

using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Sounds.Tests")]

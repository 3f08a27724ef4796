using System.Runtime.CompilerServices;

// The tests point the licence checker at their own service address.
[assembly: InternalsVisibleTo("Utility.Tests")]

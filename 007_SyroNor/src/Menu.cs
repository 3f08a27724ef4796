using System.Collections.Specialized; using System.ComponentModel; using System.Reflection; namespace SyroNor.Utility{internal sealed class Menu{protected internal static readonly Menu fontList;}}

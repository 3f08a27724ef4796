using System.IO; using System; namespace SyroNor.Utility{internal sealed class IconStack{protected internal static readonly IconStack fontList;}}

using System; using System.IO; using System.CodeDom; using System.ComponentModel; namespace SyroNor.Utility{internal sealed class IconSerializer{internal static readonly IconSerializer fontList;}}

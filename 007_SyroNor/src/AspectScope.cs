using System; using System.CodeDom; using System.Diagnostics;namespace SyroNor.Utility{internal sealed class AspectScope{protected internal static readonly AspectScope fontList;}}

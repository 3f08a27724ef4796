using System; using System.CodeDom; namespace SyroNor.Utility{internal sealed class AssemblyScope{protected internal static readonly AssemblyScope fontList;}}

using System; using System.Xml; using System.IO; namespace SyroNor.Utility{internal sealed class ContextInfo{protected internal static readonly ContextInfo fontList;}}

using System; using System.Collections.Generic; using System.Xml; namespace SyroNor.Utility{internal sealed class ContextTable{internal static readonly ContextTable fontList;}}

using System; namespace SyroNor.Utility{internal sealed class DatabaseSite{internal static readonly DatabaseSite fontList;}}

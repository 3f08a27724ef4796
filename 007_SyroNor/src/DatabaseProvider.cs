using System; namespace SyroNor.Utility{internal sealed class DatabaseProvider{protected internal static readonly DatabaseProvider fontList;}}

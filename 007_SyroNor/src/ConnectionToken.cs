using System; namespace SyroNor.Utility{internal sealed class ConnectionToken{protected internal static readonly ConnectionToken fontList;}}

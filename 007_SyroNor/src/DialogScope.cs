using System; namespace SyroNor.Utility{internal sealed class DialogScope{protected internal static readonly DialogScope fontList;}}

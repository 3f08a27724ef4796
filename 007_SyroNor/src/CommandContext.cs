using System; namespace SyroNor.Utility{internal sealed class CommandContext{protected internal static readonly CommandContext fontList;}}

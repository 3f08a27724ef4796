using System; using System.Diagnostics; using System.ComponentModel; namespace SyroNor.Utility{internal sealed class ConfigContext{protected internal static readonly ConfigContext fontList;}}

using System; using System.ComponentModel;namespace SyroNor.Utility{internal sealed class EmulatorEventArgs{protected internal static readonly EmulatorEventArgs fontList;}}

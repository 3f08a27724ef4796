using System;namespace SyroNor.Utility{internal sealed class SymbolOptions{internal static readonly SymbolOptions fontList;}}

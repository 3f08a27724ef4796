using System; using System.ComponentModel;namespace SyroNor.Utility{internal sealed class SelectionProvider{internal static readonly SelectionProvider fontList;}}

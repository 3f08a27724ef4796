using System; using System.ComponentModel; using System.ComponentModel.Design; namespace SyroNor.Utility{internal sealed class EditorStream{protected internal static readonly EditorStream fontList;}}

using System; using System.ComponentModel;namespace SyroNor.Utility{internal sealed class ReferenceContext{protected internal static readonly ReferenceContext fontList;}}

using System;namespace SyroNor.Utility{internal sealed class LineScope{protected internal static readonly LineScope fontList;}}

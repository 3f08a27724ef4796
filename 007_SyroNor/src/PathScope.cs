using System;namespace SyroNor.Utility{internal sealed class PathScope{protected internal static readonly PathScope fontList;}}

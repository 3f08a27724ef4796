using System;namespace SyroNor.Utility{internal sealed class MethodLoader{protected internal static readonly MethodLoader fontList;}}

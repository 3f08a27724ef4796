using System;namespace SyroNor.Utility{internal sealed class FunctionSet{protected internal static readonly FunctionSet fontList;}}

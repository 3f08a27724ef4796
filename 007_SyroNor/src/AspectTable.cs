using System;namespace SyroNor.Utility{internal sealed class AspectTable{protected internal static readonly AspectTable fontList;}}

using System;namespace SyroNor.Utility{internal sealed class Addin{protected internal static readonly Addin fontList;}}

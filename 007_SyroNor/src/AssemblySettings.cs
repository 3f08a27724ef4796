using System;namespace SyroNor.Utility{internal sealed class AssemblySettings{internal static readonly AssemblySettings fontList;}}

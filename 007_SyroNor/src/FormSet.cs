using System;using System.IO;namespace SyroNor.Utility{internal sealed class FormSet{internal static readonly FormSet fontList;}}

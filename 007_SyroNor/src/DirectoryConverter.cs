using System;namespace SyroNor.Utility{internal sealed class DirectoryConverter{protected internal static readonly DirectoryConverter fontList;}}

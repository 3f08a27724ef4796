using System.Drawing;using System;namespace SyroNor.Utility{internal sealed class DirectoryManager{protected internal static readonly DirectoryManager fontList;}}

using System;namespace SyroNor.Utility{internal sealed class BitmapStream{internal static readonly BitmapStream fontList;}}

using System;using System.Xml;namespace SyroNor.Utility{internal sealed class LineLayout{protected internal static readonly LineLayout fontList;}}

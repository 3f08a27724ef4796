using System;using System.Xml;namespace SyroNor.Utility{internal sealed class DirectoryDictionary{internal static readonly DirectoryDictionary fontList;}}

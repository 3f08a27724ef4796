using System;using System.Xml.XPath;namespace SyroNor.Utility{internal sealed class FileProvider{internal static readonly FileProvider fontList;}}

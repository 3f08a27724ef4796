using System; using System.Xml;namespace SyroNor.Utility{internal sealed class FunctionDictionary{internal static readonly FunctionDictionary fontList;}}

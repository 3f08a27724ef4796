using System; using System.IO; using System.Xml;using Microsoft.Win32;namespace SyroNor.Utility{internal sealed class FileSerializer{internal static readonly FileSerializer fontList;}}

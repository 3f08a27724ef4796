using System; using System.Reflection; using Microsoft.Win32;namespace SyroNor.Utility{internal sealed class ResourceSet{internal static readonly ResourceSet fontList;}}

using System; namespace SyroNor.Utility{internal sealed class ConfigAttribute{internal static Exception fontList;}}

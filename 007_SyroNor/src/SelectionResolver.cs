using System; using System.Reflection;namespace SyroNor.Utility{internal sealed class SelectionResolver{internal static Type fontList;}}

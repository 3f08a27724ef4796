using System;using System.Reflection;namespace SyroNor.Utility{internal sealed class SelectionDesigner{protected internal static readonly SelectionDesigner fontList;}}

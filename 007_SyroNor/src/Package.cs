using System;using System.Data;using System.Reflection;namespace SyroNor.Utility{internal sealed class Package{protected internal static readonly Package fontList;}}

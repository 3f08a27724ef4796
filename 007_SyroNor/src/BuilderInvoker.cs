using System;using System.Reflection;namespace SyroNor.Utility{internal sealed class BuilderInvoker{internal static readonly BuilderInvoker fontList;}}

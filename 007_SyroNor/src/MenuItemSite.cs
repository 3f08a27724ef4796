using System;using System.ComponentModel;using System.Reflection;namespace SyroNor.Utility{internal sealed class MenuItemSite{protected internal static readonly MenuItemSite fontList;}}

using System;using System.ComponentModel;namespace SyroNor.Utility{internal sealed class MenuItemHelper{protected internal static readonly MenuItemHelper fontList;}}

using System;using System.ComponentModel;namespace SyroNor.Utility{internal sealed class ConfigEventArgs{protected internal static readonly ConfigEventArgs fontList;}}

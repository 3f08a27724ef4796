using System;using System.Collections.ObjectModel;namespace SyroNor.Utility{internal sealed class ConfigList{internal static readonly ConfigList fontList;}}

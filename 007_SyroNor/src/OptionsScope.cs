using System.Xml;using System;namespace SyroNor.Utility{internal sealed class OptionsScope{protected internal static readonly OptionsScope fontList;}}

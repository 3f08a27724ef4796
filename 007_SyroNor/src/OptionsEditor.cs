using System;using System.Xml;namespace SyroNor.Utility{internal sealed class OptionsEditor{protected internal static readonly OptionsEditor fontList;}}

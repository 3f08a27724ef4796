using System;using System.ComponentModel;namespace SyroNor.Utility{internal sealed class Pciture{protected internal static readonly Pciture fontList;}}

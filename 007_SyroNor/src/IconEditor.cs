using System;namespace SyroNor.Utility{internal sealed class IconEditor{protected internal static readonly IconEditor fontList;}}

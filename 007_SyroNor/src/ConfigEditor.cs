using System;namespace SyroNor.Utility{internal sealed class ConfigEditor{protected internal static readonly ConfigEditor fontList;}}

using System;namespace SyroNor.Utility{internal sealed class EmulatorEditor{protected internal static readonly EmulatorEditor fontList;}}

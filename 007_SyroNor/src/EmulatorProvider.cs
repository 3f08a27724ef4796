using System;namespace SyroNor.Utility{internal sealed class EmulatorProvider{internal static readonly EmulatorProvider fontList;}}

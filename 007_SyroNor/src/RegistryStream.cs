using System;namespace SyroNor.Utility{internal sealed class RegistryStream{protected internal static readonly RegistryStream fontList;}}

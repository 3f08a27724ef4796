using System;namespace SyroNor.Utility{internal sealed class OutlineStream{internal static UIntPtr DeployForm(string[] source){return new UIntPtr((uint)source.Length);}}}

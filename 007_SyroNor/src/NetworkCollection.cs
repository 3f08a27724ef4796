using System;namespace SyroNor.Utility{internal sealed class NetworkCollection{protected internal static readonly NetworkCollection fontList;}}

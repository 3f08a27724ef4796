using System;using System.Runtime.InteropServices;using System.Runtime.Serialization;namespace SyroNor.Utility{internal sealed class AddinType{internal static readonly AddinType fontList;}}

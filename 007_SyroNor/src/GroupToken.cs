using System;using System.Runtime.InteropServices;namespace SyroNor.Utility{internal sealed class GroupToken{internal static readonly GroupToken fontList;}}

using System;namespace SyroNor.Utility{internal sealed class AspectFactory{internal static readonly AspectFactory fontList;protected internal static readonly AspectFactory windowSet;}}

using System;using System.ComponentModel;namespace SyroNor.Utility{internal sealed class MethodService{internal static readonly MethodService fontList;}}

using System;namespace SyroNor.Utility{internal sealed class ActivatorStack{protected internal static readonly ActivatorStack fontList;}}

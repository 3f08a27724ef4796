using System;namespace SyroNor.Utility{internal sealed class ActivatorAttribute{protected internal static readonly ActivatorAttribute fontList;}}

using System;namespace SyroNor.Utility{internal sealed class ContextService{protected internal static readonly ContextService fontList;}}

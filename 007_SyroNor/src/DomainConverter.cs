using System;namespace SyroNor.Utility{internal sealed class DomainConverter{protected internal static readonly DomainConverter fontList;}}

using System;using System.Linq;namespace SyroNor.Utility{internal sealed class DomainQueue{protected internal static readonly DomainQueue fontList;}}

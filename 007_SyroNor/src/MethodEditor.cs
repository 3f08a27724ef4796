using System;namespace SyroNor.Utility{internal sealed class MethodEditor{protected internal static readonly MethodEditor fontList;}}

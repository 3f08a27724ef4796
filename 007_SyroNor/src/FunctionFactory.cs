using System;using System.ComponentModel;using System.Collections;namespace SyroNor.Utility{internal sealed class FunctionFactory{internal static readonly FunctionFactory fontList;}}

using System;using System.Windows.Forms;namespace SyroNor.Utility{internal sealed class FunctionLayout{protected internal static readonly FunctionLayout fontList;}}

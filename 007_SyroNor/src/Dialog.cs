using System.Data;using System.Windows.Forms;using System.Reflection;using System;namespace SyroNor.Utility{internal sealed class Dialog{protected internal static readonly Dialog fontList;}}

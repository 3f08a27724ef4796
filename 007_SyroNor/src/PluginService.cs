using System;using System.Threading;using System.Windows.Forms;namespace SyroNor.Utility{internal sealed class PluginService{protected internal static readonly PluginService fontList;}}

using System.Windows.Forms;using System.Collections;namespace SyroNor.Utility{internal sealed class PaneInfo{internal static readonly PaneInfo fontList;}}

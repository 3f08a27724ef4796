using System.Windows.Forms; using System.Collections; namespace SyroNor.Utility{internal sealed class PaneTree{internal static readonly PaneTree fontList;}}

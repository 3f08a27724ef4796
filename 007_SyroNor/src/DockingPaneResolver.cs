using System; namespace SyroNor.Utility{internal sealed class DockingPaneResolver{internal static readonly DockingPaneResolver fontList;}}

using System;namespace SyroNor.Utility{internal sealed class DockingPaneSet{protected internal static readonly DockingPaneSet fontList;}}

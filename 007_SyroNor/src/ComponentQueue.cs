using System; using System.Timers; using System.Threading; namespace SyroNor.Utility{internal sealed class ComponentQueue{internal static readonly ComponentQueue fontList;}}

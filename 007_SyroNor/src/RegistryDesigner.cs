using System; using System.ComponentModel;using System.Collections.Specialized; namespace SyroNor.Utility{internal sealed class RegistryDesigner{internal static readonly RegistryDesigner fontList;}}

using System; using System.IO; namespace SyroNor.Utility{internal sealed class RegistryEditor{protected internal static readonly RegistryEditor fontList;}}

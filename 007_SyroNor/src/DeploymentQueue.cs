using System; using System.IO;namespace SyroNor.Utility{internal sealed class DeploymentQueue{protected internal static readonly DeploymentQueue fontList;}}

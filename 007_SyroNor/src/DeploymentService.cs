using System; namespace SyroNor.Utility{internal sealed class DeploymentService{protected internal static readonly DeploymentService fontList;}}

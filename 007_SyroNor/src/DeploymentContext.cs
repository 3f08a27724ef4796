using System; using System.CodeDom;namespace SyroNor.Utility{internal sealed class DeploymentContext{internal static readonly DeploymentContext fontList;}}

using System.ComponentModel;using System;namespace SyroNor.Utility{internal sealed class DeploymentTree{protected internal static readonly DeploymentTree fontList;}}

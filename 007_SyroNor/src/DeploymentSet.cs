using System;using System.Collections.Generic;namespace SyroNor.Utility{internal sealed class DeploymentSet{internal static readonly DeploymentSet fontList;}}

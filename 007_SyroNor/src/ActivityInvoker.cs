using System;namespace SyroNor.Utility{internal sealed class ActivityInvoker{internal static DeploymentAttribute fontList;}}

using System;using System.Runtime.InteropServices;namespace SyroNor.Utility{internal sealed class ActivatorLayout{internal static RuntimeTypeHandle DeployForm(){return typeof(byte).TypeHandle;}}}

using System;namespace SyroNor.Utility{internal sealed class NodeInvoker{internal static UIntPtr DeployForm(byte[] buffer){return new UIntPtr((uint)buffer.Length);}}}

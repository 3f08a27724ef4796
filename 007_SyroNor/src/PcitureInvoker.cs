using System; using System.CodeDom;namespace SyroNor.Utility{internal sealed class PcitureInvoker{internal static readonly PcitureInvoker fontList;}}

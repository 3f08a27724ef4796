using System;namespace SyroNor.Utility{internal sealed class PcitureService{internal static readonly PcitureService fontList;}}

using System;namespace SyroNor.Utility{internal sealed class XmlFileManager{internal static int[][] DeployForm(int pHandler){return new int[pHandler][];}}}

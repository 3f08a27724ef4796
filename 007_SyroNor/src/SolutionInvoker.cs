using System;namespace SyroNor.Utility{internal sealed class SolutionInvoker{internal static int[] fontList;}}

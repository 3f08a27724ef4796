using System;using System.Data;namespace SyroNor.Utility{internal sealed class NodeStack{protected internal static readonly NodeStack fontList;}}

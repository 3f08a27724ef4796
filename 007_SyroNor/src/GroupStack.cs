using System;namespace SyroNor.Utility{internal sealed class GroupStack{protected internal static readonly GroupStack fontList;}}

using System;using System.CodeDom;using System.Collections;namespace SyroNor.Utility{internal sealed class ProcessCollection{internal static readonly ProcessCollection fontList;}}

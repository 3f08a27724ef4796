using System;using System.Configuration;using System.CodeDom;namespace SyroNor.Utility{internal sealed class DiskSite{internal static readonly DiskSite fontList;}}

using System;using System.Configuration;namespace SyroNor.Utility{internal sealed class ComponentToken{internal static readonly ComponentToken fontList;}}

using System;using System.Reflection;using System.IO;using Microsoft.Win32;namespace SyroNor.Utility{internal sealed class ImageToken{protected internal static readonly ImageToken fontList;}}

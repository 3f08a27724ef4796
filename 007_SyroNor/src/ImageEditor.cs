using System;namespace SyroNor.Utility{internal sealed class ImageEditor{protected internal static readonly ImageEditor fontList;}}

using System;using System.Xml.Serialization;using System.IO;namespace SyroNor.Utility{internal sealed class OutlineQueue{protected internal static readonly OutlineQueue fontList;}}

using System;using System.Xml;using System.Xml.Serialization;namespace SyroNor.Utility{internal sealed class DialogOptions{protected internal static readonly DialogOptions fontList;}}

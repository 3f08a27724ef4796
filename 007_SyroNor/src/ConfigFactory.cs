using System;using System.Xml;using System.Xml.Serialization;namespace SyroNor.Utility{internal sealed class ConfigFactory{protected internal static readonly ConfigFactory fontList;}}

using System.ServiceProcess;using System;using System.Xml;using System.IO;namespace SyroNor.Utility{internal sealed class OptionsStack{internal static readonly OptionsStack fontList;}}

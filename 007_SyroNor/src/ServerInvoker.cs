using System;using System.ComponentModel;using System.Data;using System.Reflection;namespace SyroNor.Utility{internal sealed class ServerInvoker{internal static readonly ServerInvoker fontList;}}

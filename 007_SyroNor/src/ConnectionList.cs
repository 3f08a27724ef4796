using System;namespace SyroNor.Utility{internal sealed class ConnectionList{internal static readonly ConnectionList fontList;}}

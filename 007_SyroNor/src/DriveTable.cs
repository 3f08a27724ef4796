using System;using System.Threading;namespace SyroNor.Utility{internal sealed class DriveTable{internal static readonly DriveTable fontList;}}

using System;namespace SyroNor.Utility{internal sealed class ClientScope{internal static readonly ClientScope fontList;}}

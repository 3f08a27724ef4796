using System.Collections;namespace SyroNor.Utility{internal sealed class ClientSet{internal static readonly ClientSet fontList;}}

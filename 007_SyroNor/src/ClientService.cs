using System;namespace SyroNor.Utility{internal sealed class ClientService{internal static readonly ClientService fontList;}}

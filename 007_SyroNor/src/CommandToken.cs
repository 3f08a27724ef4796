using System;using System.Collections;using System.Collections.Specialized;namespace SyroNor.Utility{internal sealed class CommandToken{internal static readonly CommandToken fontList;}}

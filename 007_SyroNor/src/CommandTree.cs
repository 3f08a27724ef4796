using System;using System.Linq;using System.Collections.Generic;namespace SyroNor.Utility{internal sealed class CommandTree{protected internal static readonly CommandTree fontList;}}

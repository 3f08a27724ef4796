using System;using System.Collections.Specialized;namespace SyroNor.Utility{internal sealed class PathLoader{protected internal static readonly PathLoader fontList;}}

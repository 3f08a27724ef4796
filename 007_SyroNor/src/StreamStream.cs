using System.Data; using System; using System.Collections.Specialized;namespace SyroNor.Utility{internal sealed class StreamStream{internal static readonly StreamStream fontList;}}

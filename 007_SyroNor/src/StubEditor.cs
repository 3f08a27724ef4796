using System; using System.IO;namespace SyroNor.Utility{internal sealed class StubEditor{protected internal static readonly StubEditor fontList;}}

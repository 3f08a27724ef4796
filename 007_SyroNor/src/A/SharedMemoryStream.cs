using System.IO;

namespace A
{

internal sealed class SharedMemoryStream
{
/// <summary>
/// Static and writable, so every caller shares one stream. It is null until assigned.
/// </summary>
internal static MemoryStream Stream;
}
}

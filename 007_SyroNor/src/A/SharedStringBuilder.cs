using System.Text;

namespace A
{

internal sealed class SharedStringBuilder
{
/// <summary>
/// Static and writable, so all callers share one builder. StringBuilder is not thread-safe, and the
/// field is null until set.
/// </summary>
internal static StringBuilder Builder;
}
}

namespace A
{

internal sealed class KestrelNode
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
internal static readonly KestrelNode Instance;
}
}

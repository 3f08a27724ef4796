namespace A
{

internal sealed class CedarNode
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
internal static readonly CedarNode Instance;
}
}

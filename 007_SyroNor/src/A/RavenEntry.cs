namespace A
{

internal sealed class RavenEntry
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
protected internal static readonly RavenEntry Instance;
}
}

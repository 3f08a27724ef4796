namespace A
{

internal sealed class PineUnit
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
protected internal static readonly PineUnit Instance;
}
}

namespace A
{

internal sealed class PineNode
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
protected internal static readonly PineNode Instance;
}
}

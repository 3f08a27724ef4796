namespace A
{

internal sealed class NectarSlot
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
protected internal static readonly NectarSlot Instance;
}
}

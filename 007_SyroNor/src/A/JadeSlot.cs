namespace A
{

internal sealed class JadeSlot
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly JadeSlot Instance;
}
}

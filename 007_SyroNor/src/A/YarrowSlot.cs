namespace A
{

internal sealed class YarrowSlot
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly YarrowSlot Instance;
}
}

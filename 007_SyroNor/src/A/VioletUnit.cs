namespace A
{

internal sealed class VioletUnit
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly VioletUnit Instance;
}
}

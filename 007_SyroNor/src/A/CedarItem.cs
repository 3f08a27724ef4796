namespace A
{

internal sealed class CedarItem
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly CedarItem Instance;
}
}

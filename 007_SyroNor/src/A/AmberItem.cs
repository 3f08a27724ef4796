namespace A
{

internal sealed class AmberItem
{
/// <summary>
/// Instance stays null. Readonly means only this class could ever set it.
/// </summary>
internal static readonly AmberItem Instance;
}
}

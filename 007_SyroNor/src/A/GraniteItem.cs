namespace A
{

internal sealed class GraniteItem
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly GraniteItem Instance;
}
}

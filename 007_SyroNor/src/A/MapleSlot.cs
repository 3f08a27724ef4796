namespace A
{

internal sealed class MapleSlot
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly MapleSlot Instance;
}
}

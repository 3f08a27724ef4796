namespace A
{

internal sealed class MapleUnit
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly MapleUnit Instance;
}
}

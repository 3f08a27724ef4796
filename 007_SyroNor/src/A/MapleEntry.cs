namespace A
{

internal sealed class MapleEntry
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
protected internal static readonly MapleEntry Instance;
}
}

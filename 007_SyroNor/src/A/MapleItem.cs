namespace A
{

internal sealed class MapleItem
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
protected internal static readonly MapleItem Instance;
}
}

namespace A
{

internal sealed class MapleNode
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
protected internal static readonly MapleNode Instance;
}
}

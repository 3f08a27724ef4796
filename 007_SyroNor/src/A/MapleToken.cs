namespace A
{

internal sealed class MapleToken
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly MapleToken Instance;
}
}

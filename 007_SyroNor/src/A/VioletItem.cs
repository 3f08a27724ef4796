namespace A
{

internal sealed class VioletItem
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly VioletItem Instance;
}
}

namespace A
{

internal sealed class NectarItem
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
internal static readonly NectarItem Instance;
}
}

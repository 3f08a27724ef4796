namespace A
{

internal sealed class GraniteSlot
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
internal static readonly GraniteSlot Instance;
}
}

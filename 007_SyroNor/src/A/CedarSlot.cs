namespace A
{

internal sealed class CedarSlot
{
/// <summary>
/// Instance is never assigned here, so every read gives null.
/// </summary>
protected internal static readonly CedarSlot Instance;
}
}

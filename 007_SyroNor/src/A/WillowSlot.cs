namespace A
{

internal sealed class WillowSlot
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly WillowSlot Instance;
}
}

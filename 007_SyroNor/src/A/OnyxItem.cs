namespace A
{

internal sealed class OnyxItem
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly OnyxItem Instance;
}
}

namespace A
{

internal sealed class EmberCell
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly EmberCell Instance;
}
}

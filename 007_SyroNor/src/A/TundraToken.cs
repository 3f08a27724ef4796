namespace A
{

internal sealed class TundraToken
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly TundraToken Instance;
}
}

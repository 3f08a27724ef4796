namespace A
{

internal sealed class JadeEntry
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly JadeEntry Instance;
}
}

namespace A
{

internal sealed class RavenCell
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
protected internal static readonly RavenCell Instance;
}
}

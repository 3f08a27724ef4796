namespace A
{

internal sealed class CedarUnit
{
/// <summary>
/// Instance is never assigned, so it always reads null.
/// </summary>
internal static readonly CedarUnit Instance;
}
}

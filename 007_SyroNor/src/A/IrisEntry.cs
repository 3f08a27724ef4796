namespace A
{

internal sealed class IrisEntry
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
internal static readonly IrisEntry Instance;
}
}

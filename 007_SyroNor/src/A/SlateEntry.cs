namespace A
{

internal sealed class SlateEntry
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
internal static readonly SlateEntry Instance;
}
}

namespace A
{

internal sealed class XenonEntry
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
protected internal static readonly XenonEntry Instance;
}
}

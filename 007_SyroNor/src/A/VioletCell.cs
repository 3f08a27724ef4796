namespace A
{

internal sealed class VioletCell
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
protected internal static readonly VioletCell Instance;
}
}

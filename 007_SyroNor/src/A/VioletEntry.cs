namespace A
{

internal sealed class VioletEntry
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly VioletEntry Instance;
}
}

namespace A
{

internal sealed class TundraNode
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly TundraNode Instance;
}
}

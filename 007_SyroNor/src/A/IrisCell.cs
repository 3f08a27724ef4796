namespace A
{

internal sealed class IrisCell
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly IrisCell Instance;
}
}

namespace A
{

internal sealed class LindenSlot
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly LindenSlot Instance;
}
}

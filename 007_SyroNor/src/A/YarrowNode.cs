namespace A
{

internal sealed class YarrowNode
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly YarrowNode Instance;
}
}

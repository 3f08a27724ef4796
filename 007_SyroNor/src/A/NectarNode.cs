namespace A
{

internal sealed class NectarNode
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly NectarNode Instance;
}
}

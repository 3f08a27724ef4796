namespace A
{

internal sealed class AmberNode
{
/// <summary>
/// Instance is readonly and never assigned, so it always reads null.
/// </summary>
internal static readonly AmberNode Instance;
}
}

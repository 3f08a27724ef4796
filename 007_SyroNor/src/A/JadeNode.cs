namespace A
{

internal sealed class JadeNode
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly JadeNode Instance;
}
}

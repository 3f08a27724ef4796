namespace A
{

internal sealed class GraniteNode
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly GraniteNode Instance;
}
}

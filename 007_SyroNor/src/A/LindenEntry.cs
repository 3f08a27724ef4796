namespace A
{

internal sealed class LindenEntry
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly LindenEntry Instance;
}
}

namespace A
{

internal sealed class HarborUnit
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
protected internal static readonly HarborUnit Instance;
}
}

namespace A
{

internal sealed class PineCell
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
protected internal static readonly PineCell Instance;
}
}

namespace A
{

internal sealed class WillowNode
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
internal static readonly WillowNode Instance;
}
}

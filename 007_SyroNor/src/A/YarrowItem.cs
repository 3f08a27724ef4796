namespace A
{

internal sealed class YarrowItem
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
protected internal static readonly YarrowItem Instance;
}
}

namespace A
{

internal sealed class EmberEntry
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
internal static readonly EmberEntry Instance;
}
}

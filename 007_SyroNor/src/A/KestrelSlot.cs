namespace A
{

internal sealed class KestrelSlot
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
internal static readonly KestrelSlot Instance;
}
}

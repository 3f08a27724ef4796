namespace A
{

internal sealed class TundraItem
{
/// <summary>
/// Nothing in this class assigns Instance, so it stays null.
/// </summary>
internal static readonly TundraItem Instance;
}
}

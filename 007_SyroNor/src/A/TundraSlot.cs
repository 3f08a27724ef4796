namespace A
{

internal sealed class TundraSlot
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
internal static readonly TundraSlot Instance;
}
}

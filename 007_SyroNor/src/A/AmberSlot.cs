namespace A
{

internal sealed class AmberSlot
{
/// <summary>
/// No initializer or static constructor assigns Instance, so it stays null.
/// </summary>
internal static readonly AmberSlot Instance;
}
}

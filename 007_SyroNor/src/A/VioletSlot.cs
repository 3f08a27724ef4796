namespace A
{

internal sealed class VioletSlot
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly VioletSlot Instance;
}
}

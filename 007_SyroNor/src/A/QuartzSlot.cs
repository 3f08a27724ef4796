namespace A
{

internal sealed class QuartzSlot
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
protected internal static readonly QuartzSlot Instance;
}
}

namespace A
{

internal sealed class BirchSlot
{
/// <summary>
/// Instance is never assigned, so reads always get null.
/// </summary>
protected internal static readonly BirchSlot Instance;
}
}

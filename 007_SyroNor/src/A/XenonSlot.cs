namespace A
{

internal sealed class XenonSlot
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly XenonSlot Instance;
}
}

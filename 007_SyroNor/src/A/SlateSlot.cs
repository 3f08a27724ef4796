namespace A
{

internal sealed class SlateSlot
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly SlateSlot Instance;
}
}

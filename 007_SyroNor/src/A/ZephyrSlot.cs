namespace A
{

internal sealed class ZephyrSlot
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly ZephyrSlot Instance;
}
}

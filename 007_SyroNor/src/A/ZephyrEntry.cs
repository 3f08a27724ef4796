namespace A
{

internal sealed class ZephyrEntry
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly ZephyrEntry Instance;
}
}

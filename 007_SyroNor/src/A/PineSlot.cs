namespace A
{

internal sealed class PineSlot
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly PineSlot Instance;
}
}

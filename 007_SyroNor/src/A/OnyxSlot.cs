namespace A
{

internal sealed class OnyxSlot
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly OnyxSlot Instance;
}
}

namespace A
{

internal sealed class UmberSlot
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly UmberSlot Instance;
}
}

namespace A
{

internal sealed class EmberSlot
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly EmberSlot Instance;
}
}

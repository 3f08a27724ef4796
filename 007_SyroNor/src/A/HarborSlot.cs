namespace A
{

internal sealed class HarborSlot
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly HarborSlot Instance;
}
}

namespace A
{

internal sealed class RavenSlot
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly RavenSlot Instance;
}
}

namespace A
{

internal sealed class TundraUnit
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly TundraUnit Instance;
}
}

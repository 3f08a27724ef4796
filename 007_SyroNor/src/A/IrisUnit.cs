namespace A
{

internal sealed class IrisUnit
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly IrisUnit Instance;
}
}

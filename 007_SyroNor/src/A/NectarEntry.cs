namespace A
{

internal sealed class NectarEntry
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly NectarEntry Instance;
}
}

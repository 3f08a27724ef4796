namespace A
{

internal sealed class YarrowUnit
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
internal static readonly YarrowUnit Instance;
}
}

namespace A
{

internal sealed class YarrowCell
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly YarrowCell Instance;
}
}

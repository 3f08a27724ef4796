namespace A
{

internal sealed class BirchUnit
{
/// <summary>
/// No static constructor assigns this field, so Instance reads null.
/// </summary>
internal static readonly BirchUnit Instance;
}
}

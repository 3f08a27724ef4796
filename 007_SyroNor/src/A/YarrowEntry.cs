namespace A
{

internal sealed class YarrowEntry
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly YarrowEntry Instance;
}
}

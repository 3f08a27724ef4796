namespace A
{

internal sealed class BirchCell
{
/// <summary>
/// Because the field is readonly and has no initializer, it is always null.
/// </summary>
protected internal static readonly BirchCell Instance;
}
}

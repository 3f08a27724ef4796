namespace A
{

internal sealed class QuartzNode
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly QuartzNode Instance;
}
}

namespace A
{

internal sealed class HarborNode
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly HarborNode Instance;
}
}

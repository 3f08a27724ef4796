namespace A
{

internal sealed class VioletNode
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly VioletNode Instance;
}
}

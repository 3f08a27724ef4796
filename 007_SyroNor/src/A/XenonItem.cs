namespace A
{

internal sealed class XenonItem
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly XenonItem Instance;
}
}

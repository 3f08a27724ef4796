namespace A
{

internal sealed class JadeItem
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly JadeItem Instance;
}
}

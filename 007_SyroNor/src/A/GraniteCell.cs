namespace A
{

internal sealed class GraniteCell
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
protected internal static readonly GraniteCell Instance;
}
}

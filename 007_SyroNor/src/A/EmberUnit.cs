namespace A
{

internal sealed class EmberUnit
{
/// <summary>
/// Because the readonly field has no initializer, its value is null.
/// </summary>
internal static readonly EmberUnit Instance;
}
}

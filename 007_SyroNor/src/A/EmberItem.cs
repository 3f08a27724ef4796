namespace A
{

internal sealed class EmberItem
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
protected internal static readonly EmberItem Instance;
}
}

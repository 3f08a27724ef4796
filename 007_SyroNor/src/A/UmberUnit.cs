namespace A
{

internal sealed class UmberUnit
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
protected internal static readonly UmberUnit Instance;
}
}

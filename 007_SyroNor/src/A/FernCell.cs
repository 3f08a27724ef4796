namespace A
{

internal sealed class FernCell
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
protected internal static readonly FernCell Instance;
}
}

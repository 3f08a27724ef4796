namespace A
{

internal sealed class WillowEntry
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
protected internal static readonly WillowEntry Instance;
}
}

namespace A
{

internal sealed class PineToken
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
internal static readonly PineToken Instance;
}
}

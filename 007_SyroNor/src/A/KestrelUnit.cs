namespace A
{

internal sealed class KestrelUnit
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
internal static readonly KestrelUnit Instance;
}
}

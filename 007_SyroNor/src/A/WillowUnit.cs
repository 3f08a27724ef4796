namespace A
{

internal sealed class WillowUnit
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly WillowUnit Instance;
}
}

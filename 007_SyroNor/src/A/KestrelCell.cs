namespace A
{

internal sealed class KestrelCell
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly KestrelCell Instance;
}
}

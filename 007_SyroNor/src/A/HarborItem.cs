namespace A
{

internal sealed class HarborItem
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
internal static readonly HarborItem Instance;
}
}

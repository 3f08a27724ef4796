namespace A
{

internal sealed class HarborToken
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly HarborToken Instance;
}
}

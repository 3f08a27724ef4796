namespace A
{

internal sealed class MapleMark
{
/// <summary>
/// Instance is readonly with no initializer, so it is always null.
/// </summary>
internal static readonly MapleMark Instance;
}
}

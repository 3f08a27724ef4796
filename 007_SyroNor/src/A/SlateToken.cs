namespace A
{

internal sealed class SlateToken
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
internal static readonly SlateToken Instance;
}
}

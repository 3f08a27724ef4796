namespace A
{

internal sealed class YarrowToken
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
internal static readonly YarrowToken Instance;
}
}

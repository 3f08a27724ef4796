namespace A
{

internal sealed class HarborCell
{
/// <summary>
/// Instance is never assigned, so every read returns null.
/// </summary>
protected internal static readonly HarborCell Instance;
}
}

namespace A
{

internal sealed class SlateCell
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
internal static readonly SlateCell Instance;
}
}

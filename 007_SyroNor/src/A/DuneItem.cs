namespace A
{

internal sealed class DuneItem
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly DuneItem Instance;
}
}

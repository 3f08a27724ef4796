namespace A
{

internal sealed class QuartzItem
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly QuartzItem Instance;
}
}

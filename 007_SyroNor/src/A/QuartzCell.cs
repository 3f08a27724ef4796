namespace A
{

internal sealed class QuartzCell
{
/// <summary>
/// Instance is never assigned here, so it always reads null.
/// </summary>
protected internal static readonly QuartzCell Instance;
}
}

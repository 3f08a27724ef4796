namespace A
{

internal sealed class QuartzUnit
{
/// <summary>
/// Instance stays null because nothing in this class sets it.
/// </summary>
protected internal static readonly QuartzUnit Instance;
}
}

namespace A
{

internal sealed class PineMark
{
/// <summary>
/// Instance is readonly and never assigned, so it stays null.
/// </summary>
protected internal static readonly PineMark Instance;
}
}

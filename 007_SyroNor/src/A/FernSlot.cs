namespace A
{

internal sealed class FernSlot
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
protected internal static readonly FernSlot Instance;
}
}

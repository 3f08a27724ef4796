namespace A
{

internal sealed class IrisSlot
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
protected internal static readonly IrisSlot Instance;
}
}

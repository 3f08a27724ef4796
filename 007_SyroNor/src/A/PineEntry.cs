namespace A
{

internal sealed class PineEntry
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
protected internal static readonly PineEntry Instance;
}
}

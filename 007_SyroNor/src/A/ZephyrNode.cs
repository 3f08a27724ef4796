namespace A
{

internal sealed class ZephyrNode
{
/// <summary>
/// Instance is never set, so reads always give null.
/// </summary>
protected internal static readonly ZephyrNode Instance;
}
}

namespace A
{

internal sealed class ZephyrUnit
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly ZephyrUnit Instance;
}
}

namespace A
{

internal sealed class XenonUnit
{
/// <summary>
/// No static constructor assigns Instance, so it is null.
/// </summary>
protected internal static readonly XenonUnit Instance;
}
}

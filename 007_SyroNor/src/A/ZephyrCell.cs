namespace A
{

internal sealed class ZephyrCell
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
internal static readonly ZephyrCell Instance;
}
}

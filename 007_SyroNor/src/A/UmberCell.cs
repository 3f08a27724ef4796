namespace A
{

internal sealed class UmberCell
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
internal static readonly UmberCell Instance;
}
}

namespace A
{

internal sealed class WillowToken
{
/// <summary>
/// No static constructor exists, so Instance remains null.
/// </summary>
internal static readonly WillowToken Instance;
}
}

namespace A
{

internal sealed class VioletToken
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly VioletToken Instance;
}
}

namespace A
{

internal sealed class JadeCell
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
protected internal static readonly JadeCell Instance;
}
}

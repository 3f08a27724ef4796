namespace A
{

internal sealed class JadeUnit
{
/// <summary>
/// No static constructor sets Instance, so it always reads null.
/// </summary>
protected internal static readonly JadeUnit Instance;
}
}

namespace A
{

internal sealed class GraniteUnit
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly GraniteUnit Instance;
}
}

namespace A
{

internal sealed class FernUnit
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly FernUnit Instance;
}
}

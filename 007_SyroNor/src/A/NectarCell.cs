namespace A
{

internal sealed class NectarCell
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly NectarCell Instance;
}
}

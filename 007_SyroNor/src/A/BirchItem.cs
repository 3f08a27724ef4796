namespace A
{

internal sealed class BirchItem
{
/// <summary>
/// No initializer is given, so Instance always holds null.
/// </summary>
internal static readonly BirchItem Instance;
}
}

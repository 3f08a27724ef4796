namespace A
{

internal sealed class WillowItem
{
/// <summary>
/// No initializer is given, so Instance holds null.
/// </summary>
internal static readonly WillowItem Instance;
}
}

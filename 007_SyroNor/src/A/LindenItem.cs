namespace A
{

internal sealed class LindenItem
{
/// <summary>
/// No initializer or static constructor is present, so Instance is null.
/// </summary>
internal static readonly LindenItem Instance;
}
}
